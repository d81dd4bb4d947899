/*
 * Shows a horse on a status view and reacts to strokes. Start picks four adult or baby clips from
 * the name prefix, registers them and loops the standby clip. Each Update restarts standby if
 * nothing plays and applies a pending texture refresh. When strokeFlag is set, Update plays a
 * random stroke clip (phase 2), then queues standby and clears strokeFlag. The neck-shake clip
 * also schedules a neigh sound half a second later, adult or child according to babyFlag.
 */
using UnityEngine;

public class HorseStatus : HorseBase
{
	public HorseStatus()
    {
	}
	
	// Use this for initialization
	void Start()
    {
		string fileName = "";
		
		updateTexture();
		
		//==========================================
		// 動きの準備、アニメーションファイルの設定
		// 子供と大人が同じ内容なのでどちらか判定して選択
		string parentName = gameObject.name.Substring( 0, 9 );	// 左9文字を見て成体子供判定
		// Only the "horseAdul" prefix selects adult clips, so any other name, including
		// "horseBody", falls through to the baby set.
		if( parentName.CompareTo( "horseAdul" ) == 0 ) {
			animeList.Add( "horseBodyStandby" );
			animeList.Add( "horseBodyKubiNobasi" );
			animeList.Add( "horseBodyKubiBuruburu" );
			animeList.Add( "horseBodyKubiSukosi" );
			fileName = "animations/horse/horseBody/";
			babyFlag = false;
		} else {
			animeList.Add( "horseBabyStandby" );
			animeList.Add( "horseBabyKubiNobasi" );
			animeList.Add( "horseBabyKubiBuruburu" );
			animeList.Add( "horseBabyKubiSukosi" );
			fileName = "animations/horse/horseBaby/";
			babyFlag = true;
		}
		
		// Indices 1, 2 and 3 are the stroke animations added above. nextAnime uses the same
		// indices.
		string[] anime = { (string)animeList[0], (string)animeList[1], (string)animeList[2],
						   (string)animeList[3]
						 };
        Anime.setAnimationEvent( anime, fileName );
		
		Anime.playAnimationNow( (string)animeList[0], 0.0f, WrapMode.Loop );
	}
	
	// Update is called once per frame
	void Update()
    {
		// This restarts the standby loop whenever phase 0 has nothing playing, for example after
		// the one-shot standby queued at the end of a stroke finishes.
		if( animationPhase == 0 && !Anime.isAnimation() ) {
			Anime.playAnimationNow( (string)animeList[0], 0.0f, WrapMode.Loop );
		}
		
        if( updateTextureFlag ) {
			updateTextureFlag = false;
			setTexture();
		}
		
		if( strokeFlag ) {
			if( animationPhase == 0 ) {
				int nextAnime = -1;
				
				// Range(0, 3) yields 0 to 2, mapped to indices 1 to 3. The loop re-rolls until the
				// pick differs from strokeOldAnime, so the same stroke clip never plays twice in a
				// row.
				int loopCount = 100;
				while( true ) {
					switch( UnityEngine.Random.Range( 0, 3 ) )
					{
					case 0:
						nextAnime = 1; // 首伸ばし
						break;
					case 1:
						nextAnime = 2; // 首震わせる
                        break;
                    default:
                        nextAnime = 3; // 満足げに顔を伸ばす
                        break;
					}
					
					if( strokeOldAnime != nextAnime ) {
						if( loopCount-- >= 0 ) {
							break;
						}
					}
				}
				strokeOldAnime = nextAnime;
				
				Anime.changeAnimationNow( (string)animeList[nextAnime], WrapMode.Once );
				animationPhase = 2;
				
				// Index 2 is the neck shake, and setting neighSeTime arms the countdown below,
				// which plays the neigh about half a second later.
				if( nextAnime == 2 ) {
					// フラグ立て
					neighSeTime = 0.5f;
				}
			} else if( !Anime.isAnimation() ) {
				Anime.changeAnimationNow( (string)animeList[0], WrapMode.Once );
				
				animationPhase = 0;
				strokeFlag = false;
			}
		}
		
		// The timer shrinks by frame time and the sound plays on the frame it drops below zero.
		// Once the timer is negative this block is skipped, so each arming yields one neigh.
		if( neighSeTime >= 0 ) {
			neighSeTime -= Time.deltaTime;
			
			if( neighSeTime < 0 ) {
				if( !babyFlag ) {
					SoundManager.playSe( SoundManager.SE.HORSE_NEIGH, 1.0f );	// いななき
				} else {
					SoundManager.playSe( SoundManager.SE.HORSE_CHILD_NEIGH, 1.0f );	// いななき
				}
			}
		}
	}
	
	
	public override void setTexture()
	{
		string modelName = gameObject.name;
        string parentName = modelName.Substring( 0, 9 );
		// This uses the same prefix rule as Start: "horseAdul" gets the HiAdult materials and
		// every other name the Baby materials.
		if( parentName.CompareTo( "horseAdul" ) == 0 ) {
    		setMaterialHiAdultBody( Status.hairColor );
			setMaterialHiAdultMark( Status.headWhitespot, Status.legWhitespotFL, Status.legWhitespotFR,
					 			    Status.legWhitespotBL, Status.legWhitespotBR );
		} else {
			setMaterialBabyBody( Status.hairColor );
			setMaterialBabyMark( Status.headWhitespot, Status.legWhitespotFL, Status.legWhitespotFR,
					 			 Status.legWhitespotBL, Status.legWhitespotBR );
		}
	}
}
