/*
 * Runs the stable version of the horse idle behavior, always with the adult clip set plus a ninth
 * clip at index 8. Start loops the clip returned by getWaitAnime. While checkSyonnbori reports
 * true, the speed stays at 0.5 and updateStableAnime returns at once, so that clip keeps looping
 * with no variations. Otherwise Update runs the same two-phase countdown cycle as the farm horse,
 * but it names its clips directly instead of indexing animeList.
 */
using UnityEngine;

public class HorseStable : HorseBase
{
	public const int ANIME_TIME_BEGIN = 100;
	public const int ANIME_TIME_END = 200;
	
	// Use this for initialization
	void Start()
    {
		babyFlag = false;
		
		updateTexture();
		
		Anime.playAnimationNow( getWaitAnime(), 0.0f, WrapMode.Loop );
		if( !checkSyonnbori() ) {
			Anime.speed = Random.Range( 0.75f, 1.25f );
		} else {
			Anime.speed = 0.5f;
		}
		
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
			updateStableAnime();
		} else {
			updateStatusAnime();
		}
	}
	
	
	void updateStableAnime()
	{
		// This check runs every frame and leaves the phase untouched, so the idle cycle resumes
		// from where it stopped as soon as checkSyonnbori turns false.
		if( checkSyonnbori() ) {
			return;
		}
		
		if( animationPhase == 0 ) {
			animationCount--;
			
			if( animationCount <= 0 ) {
                Anime.crossFadeSpeed = 0.3f;
                
				// tmpRand is 0 to 4 and selects one of five named one-shot clips. When it is 0,
				// the standby clip itself plays once before phase 1 restores it as a loop.
				int tmpRand = Random.Range( 0, 5 );   // 乱数を発生させてanim多様化
				
				if( tmpRand == 0 ) {
                    Anime.changeAnimationNow( "horseBodyStandby", WrapMode.Once );
				} else if( tmpRand == 1 ) {
                    Anime.changeAnimationNow( "horseBodyHidariMuki", WrapMode.Once );
				} else if( tmpRand == 2 ) {
                    Anime.changeAnimationNow( "horseBodyMigiAsiAge", WrapMode.Once );
				} else if( tmpRand == 3 ) {
                    Anime.changeAnimationNow( "horseBodyKubiBuruburu", WrapMode.Once );
				} else if( tmpRand == 4 ) {
                    Anime.changeAnimationNow( "horseBodyTailWhip", WrapMode.Once );
				}

				Anime.speed = Random.Range( 0.75f, 1.25f );
				setAnimationPhase( 1 );
			}
		} else if( animationPhase == 1 && !Anime.isAnimation() ) {
			Anime.crossFadeSpeed = 0.3f;
			
			Anime.changeAnimationNow( "horseBodyStandby", WrapMode.Loop );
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
		// 万感
		// しょんぼり
		animeList.Add( "horseBodyStandby" );
		animeList.Add( "horseBodyKusa" );
		animeList.Add( "horseBodyHidariMuki" );
		animeList.Add( "horseBodyMigiAsiAge" );
		animeList.Add( "horseBodyKubiBuruburu" );
		animeList.Add( "horseBodyTailWhip" );
		animeList.Add( "horseBodyKubiNobasi" );
		animeList.Add( "horseBodyKubiSukosi" );
        animeList.Add( "horseBodySyonnbori" );
		fileName = "animations/horse/horseBody/";
		
		// All nine names are registered with the adult clip folder, and the idle cycle plays some
		// of them by literal name, so renaming an entry here means renaming it there as well.
		string[] anime = { (string)animeList[0], (string)animeList[1], (string)animeList[2], (string)animeList[3],
						   (string)animeList[4], (string)animeList[5], (string)animeList[6], (string)animeList[7],
                            (string)animeList[8]
						 };
        Anime.setAnimationEvent( anime, fileName );
	}
	
	
	public override void setTexture()
	{
		// Textures always use the HiAdult material set, whatever the object is named.
		setMaterialHiAdultBody( Status.hairColor );
		setMaterialHiAdultMark( Status.headWhitespot, Status.legWhitespotFL, Status.legWhitespotFR,
				 			    Status.legWhitespotBL, Status.legWhitespotBR );
	}
}
