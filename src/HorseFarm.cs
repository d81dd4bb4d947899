/*
 * Drives a horse model's idle behavior on the farm. setUpAnime fills animeList with adult or baby
 * clip names, chosen from the first nine characters of the object's name, and registers them with
 * Anime. Start begins the standby loop. Each Update applies a pending texture refresh, then
 * advances either the farm idle cycle or the status animation. The idle cycle alternates between a
 * looping standby (phase 0), which counts animationCount down each frame, and a one-shot clip
 * (phase 1), which runs until Anime reports it finished.
 */
using UnityEngine;

public class HorseFarm : HorseBase
{
	public const int ANIME_TIME_BEGIN = 100;
	public const int ANIME_TIME_END = 200;
	
	// Use this for initialization
	void Start()
    {
		updateTexture();
		
		Anime.playAnimationNow( (string)animeList[0], 0.0f, WrapMode.Loop );
		Anime.speed = Random.Range( 0.75f, 1.25f );
		
		// The first countdown passes 0 instead of ANIME_TIME_BEGIN as its lower bound, while every
		// later countdown uses both constants.
		setAnimationRunCount( 0, ANIME_TIME_END );
		setAnimationPhase( 0 );
	}
	
	// Update is called once per frame
	void Update()
    {
        if( updateTextureFlag ) {
			updateTextureFlag = false;
			setTexture();
		}
		
		if( !statusMode ) {
			updateFarmAnime();
		} else {
			updateStatusAnime();
		}
	}
	
	
	void updateFarmAnime()
	{
		if( animationPhase == 0 ) {
			animationCount--;
			
			if( animationCount <= 0 ) {
                Anime.crossFadeSpeed = 0.3f;
                
				// Random.Range with int arguments excludes the upper bound, so tmpRand is 0 to 4
				// and the switch maps it to animeList[1] through animeList[5]; entries 6 and 7 are
				// registered but not picked here.
				int tmpRand = Random.Range( 0, 5 );   // 乱数を発生させてanim多様化
				
				switch( tmpRand ) {
				case 0:
                    Anime.changeAnimationNow( (string)animeList[1], WrapMode.Once );
					break;
				case 1:
                    Anime.changeAnimationNow( (string)animeList[2], WrapMode.Once );
					break;
				case 2:
                    Anime.changeAnimationNow( (string)animeList[3], WrapMode.Once );
					break;
				case 3:
                    Anime.changeAnimationNow( (string)animeList[4], WrapMode.Once );
					break;
				case 4:
                    Anime.changeAnimationNow( (string)animeList[5], WrapMode.Once );
					break;
				}

				Anime.speed = Random.Range( 0.75f, 1.25f );
				setAnimationPhase( 1 );
			}
		} else if( animationPhase == 1 && !Anime.isAnimation() ) {
			// Phase 1 waits for the one-shot clip to end, then restores the standby loop with a
			// fresh random speed and a countdown bounded by ANIME_TIME_BEGIN and ANIME_TIME_END.
			Anime.crossFadeSpeed = 0.3f;
			
			Anime.changeAnimationNow( (string)animeList[0], WrapMode.Loop );
			Anime.speed = Random.Range( 0.75f, 1.25f );
			
			setAnimationRunCount( ANIME_TIME_BEGIN, ANIME_TIME_END );
			setAnimationPhase( 0 );
		}
	}
	
	
	protected override void setUpAnime()
	{
		string fileName = "";
		
		//==========================================
		// 動きの準備、アニメーションファイルの設定
		// 直立
		// 草食う
		// 左向く
		// 右足上げ
		// 首震わせる
		// おしり尻尾
		// 首伸ばし
		string parentName = gameObject.name.Substring( 0, 9 );	// 左9文字を見て成体子供判定
		// The object name must be at least nine characters long or Substring throws. The
		// "horseBody" and "horseAdul" prefixes share the adult clips, while "horseBaby" gets the
		// baby clips and sets babyFlag.
		if( parentName.CompareTo( "horseBody" ) == 0 || parentName.CompareTo( "horseAdul" ) == 0 ) {
			animeList.Add( "horseBodyStandby" );
			animeList.Add( "horseBodyKusa" );
			animeList.Add( "horseBodyHidariMuki" );
			animeList.Add( "horseBodyMigiAsiAge" );
			animeList.Add( "horseBodyKubiBuruburu" );
			animeList.Add( "horseBodyTailWhip" );
			animeList.Add( "horseBodyKubiNobasi" );
			animeList.Add( "horseBodyKubiSukosi" );
			fileName = "animations/horse/horseBody/";
			babyFlag = false;
		} else if( parentName.CompareTo( "horseBaby" ) == 0 ) {
			animeList.Add( "horseBabyStandby" );
			animeList.Add( "horseBabyKusa" );
			animeList.Add( "horseBabyHidariMuki" );
			animeList.Add( "horseBabyMigiAsiAge" );
			animeList.Add( "horseBabyKubiBuruburu" );
			animeList.Add( "horseBabyTailWhip" );
			animeList.Add( "horseBabyKubiNobasi" );
			animeList.Add( "horseBabyKubiSukosi" );
			fileName = "animations/horse/horseBaby/";
			babyFlag = true;
		}
		
		// The eight names go to Anime together with the folder path, and their order matters
		// because Start and the idle cycle address clips by index, with index 0 as the standby
		// loop.
		string[] anime = { (string)animeList[0], (string)animeList[1], (string)animeList[2], (string)animeList[3],
						   (string)animeList[4], (string)animeList[5], (string)animeList[6], (string)animeList[7]
						 };
        Anime.setAnimationEvent( anime, fileName );
	}
	
	
	public override void setTexture()
	{
		// Unlike setUpAnime, the texture choice separates the two adult prefixes: "horseBody" gets
		// the Naked material set and "horseAdul" the HiAdult set, though both play the same clips.
		string name = gameObject.name.Substring( 0, 9 );
		if( name.CompareTo( "horseBody" ) == 0 ) {
			setMaterialNakedBody( Status.hairColor );
			setMaterialNakedMark( Status.headWhitespot, Status.legWhitespotFL, Status.legWhitespotFR,
					 			  Status.legWhitespotBL, Status.legWhitespotBR );
		} else if( name.CompareTo( "horseBaby" ) == 0 ) {
			setMaterialBabyBody( Status.hairColor );
			setMaterialBabyMark( Status.headWhitespot, Status.legWhitespotFL, Status.legWhitespotFR,
					 			 Status.legWhitespotBL, Status.legWhitespotBR );
		} else if( name.CompareTo( "horseAdul" ) == 0 ) {
			setMaterialHiAdultBody( Status.hairColor );
			setMaterialHiAdultMark( Status.headWhitespot, Status.legWhitespotFL, Status.legWhitespotFR,
					 			    Status.legWhitespotBL, Status.legWhitespotBR );
		}
	}
}
