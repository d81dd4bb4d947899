/*
 * Colours the newborn star particles from a rank value. Setting colour maps the value onto bands
 * and either swaps the texture on each child particle system, hides the children, or turns the
 * whole effect off. The multi band instead starts random mode, in which Update sets colour to one
 * of the four single colours every tenth of a second.
 */
using UnityEngine;

public class NewBornParticleEffect : MonoBehaviour {
	private const int COLOUR_NONE = 11;
	private const int COLOUR_BLUE = 21;
	private const int COLOUR_GREEN = 31;
	private const int COLOUR_RED = 42;
	private const int COLOUR_YELLOW = 51;
	private const int COLOUR_MULTI = 52;

	public GameObject[] particles;
	private bool allowRandom = false;
	private float time = 0f;

	private int _colour = COLOUR_NONE;
	public int colour {
		get {
			return this._colour;
		}
		// Bands by upper bound: up to 11 hides the particles, 12–21 is blue, 22–31 green, 32–42
		// red and 43–51 yellow, and 52 is random. Above 52, this object is deactivated. For
		// example, 35 is above 31 and at most 42, so it gets starRed.
		set {
			this._colour = value;
			for( int i = 0; i < particles.Length; i ++ ) {
				ParticleSystem currentParticleSystem = particles[ i ].GetComponent< ParticleSystem >();
				if( currentParticleSystem != null ) {
					string textureName = string.Empty;

					currentParticleSystem.gameObject.SetActive( true );

					if( value <= COLOUR_NONE ) {
						// 明星なし
						this.allowRandom = false;
						currentParticleSystem.gameObject.SetActive(false);
					}
					else if( value <= COLOUR_BLUE ) {
						// 青い明星
						textureName = "starBlue";
					}
					else if( value <= COLOUR_GREEN ) {
						// 緑の明星
						textureName = "starGreen";
					}
					else if( value <= COLOUR_RED ) {
						// 赤い明星
						textureName = "starRed";
					}
					else if( value <= COLOUR_YELLOW ) {
						// 黄色い明星
						textureName = "starYellow";
					}
					else if( value <= COLOUR_MULTI ) {
						// 明星ランダム
						this.allowRandom = true;
					}
					else {
						// 例外処理
						this.allowRandom = false;
						this.transform.gameObject.SetActive(false);
					}

					if( textureName.Length > 0 ) {
						Texture starTexture = (Texture)Resources.Load("prefabs/effects/newborn/" + textureName);
						// Renderer.material gives this renderer its own material copy.
						currentParticleSystem.GetComponent<Renderer>().material.SetTexture("_MainTex", starTexture );
					}
				}
			}
		}
	}

	void Update() {
		if( this.allowRandom ) {
			this.time += Time.deltaTime;
			if( this.time >= 0.1 ) {
				this.time = 0;

				int[] rotation = {
					NewBornParticleEffect.COLOUR_BLUE,
					NewBornParticleEffect.COLOUR_GREEN,
					NewBornParticleEffect.COLOUR_RED,
					NewBornParticleEffect.COLOUR_YELLOW
				};
				int index = ( int)( Mathf.Floor( UnityEngine.Random.value * rotation.Length ) );

				// The picked values fall in single-colour bands, which leave allowRandom true, so
				// the cycling goes on.
				this.colour = rotation[ index ];
			}
		}
	}
}
