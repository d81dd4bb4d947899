public class RaceResultSky : UnityEngine.MonoBehaviour {

	////////////////////////////////////////////////////////////////////////////////
	///  基本メソッド
	////////////////////////////////////////////////////////////////////////////////
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
		// Turns 0.01 degrees about Y every frame, so the speed depends on the frame rate.
		transform.Rotate( 0.0f, 0.01f, 0.0f );
	}
}
