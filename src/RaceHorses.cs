/*
 * Runs a horse race simulation: setCourse, setHorses and setSpeeds must be called in that order,
 * because setHorses copies the stored course arrays into each horse and setSpeeds reads the horses
 * array that setHorses fills. Each call to move ranks the horses, checks collisions, advances each
 * horse and records its split marks. It then acts on the skip and replay signals raised during
 * measurement and writes finishers into the result arrays in the order they finish. skip and
 * replay only set state that move or the horses act on later. The one-shot did… flags, the
 * RaceTime clock and the result arrays are shared across these calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RaceHorses : RaceCollisions
{
    /// <summary>
    /// Distance before the finish at which the skip signal is raised in regular mode, e.g. 1900 on
    /// a course of lengthToRun 2000.
    /// </summary>
    public const int SKIP_DIST = 100;
    /// <summary>
    /// Distance before the finish at which the replay signal is raised, e.g. 1995 on a course of
    /// 2000.
    /// </summary>
    public const int REPLAY_DIST = 5;
    /// <summary>
    /// Any positive value puts measureDistances in test mode, where the skip fires once
    /// time.seconds reaches it; -1 or 0 keeps distance-based skipping.
    /// </summary>
    int _skipTime = -1;
    private float[,] _course;
    private float[,] _courseExtension;
    private uint _courseEntryIndex;
    private uint _tailEntryIndex;
    private bool _areRacing;
    private int[] _resultRanking;
    private float[] _finishTime;
    private float[] _firstTime3F;
    private float[] _firstTime4F;
    private int[] _raceCommentNumber;
    private int[] _raceCommentGateTime;
    private bool _detectCollisions = true;
    private Vector3 _winningRunStartPosition;
    /// <summary>
    /// Snapshot of fps, seconds and milliseconds taken when the first horse reaches 1000; stays
    /// null until then.
    /// </summary>
    private Hashtable _timeAtFirst5F;
    public RaceTime time = new RaceTime();
    /// <summary>
    /// -1 means no sensor index has been captured, and move only reapplies the jump camera when it
    /// isn't -1.
    /// </summary>
    public int sensorIndex = -1;
    public float sensorZoom = 1;
    /// <summary>
    /// Camera values saved by assignOnlineJumpCamera and unboxed as float by applyOnlineJumpCamera,
    /// so they must be filled before the camera is reapplied.
    /// </summary>
    public Hashtable sensorAssist = new Hashtable();
    private RaceHorse _winningHorse;
    public bool playSlowMotion;
    public bool playerInSlowMotion;
    public RaceHorse playerRaceHorse;
    public bool checkSkipNextFrame;
    public RaceSpeeds[] speeds;
    /// <summary>
    /// Guards the single RACE_FINISHED_EVENT dispatch; didFastDispatchEnd below guards the single
    /// winningHorse assignment.
    /// </summary>
    private bool didDispatchEnd;
    private bool didFastDispatchEnd;
    private bool didSetSkip;
    private bool didSetSkipCheck;
    private bool didSetReplay;
    private bool didSetReplayCheck;
    private bool didPass5f;
    private bool didSetWinningRunPos;
    private bool skipFlag;
    /// <summary>
    /// Next free slot in the result arrays, advanced once per recorded finisher.
    /// </summary>
    private int didFinishCount;
    public bool didSkip;
    /// <summary>
    /// Latches once the winner runs more than 1 past lengthToRun, after which the slow-motion check
    /// returns at once.
    /// </summary>
    private bool passMeterAfterGoal;


    public event EventHandler RACE_FINISHED_EVENT;
    public delegate void EventHandler();

    public event EventHandler NEXT_FRAME_AFTER_SKIP_EVENT;

    // initialization function for the track
    public void setCourse( float[,] course, uint tailIndex, uint startIndex, float[,] extension, int spread )
    {
        // Stored before the horses are set up, since setHorses hands these same arrays and indices
        // to every horse.
        courseExtension = extension;
        this.course = course;
        courseEntryIndex = startIndex;                              // index for start point
        tailEntryIndex = tailIndex;                                 // index for end point
        spreadDistance = spread;
    }

    //initialization function for horses
    public void setHorses( Transform horseContainer, int courseLength, float initialRotation, bool inverse, int groundType )
    {
        //reset the horse list if necessary
        horses = new RaceHorse[RaceUtility.HORSE_AMOUNT];

        //reset the result ranking if necessary
        resultRanking = new int[RaceUtility.HORSE_AMOUNT];
        // Each of these arrays is indexed by finishing position, not by horse number; move fills
        // slot didFinishCount as horses finish.
        finishTime = new float[RaceUtility.HORSE_AMOUNT];
        firstTime3F = new float[RaceUtility.HORSE_AMOUNT];
        firstTime4F = new float[RaceUtility.HORSE_AMOUNT];
        raceCommentNumber = new int[RaceUtility.HORSE_AMOUNT];
        raceCommentGateTime = new int[RaceUtility.HORSE_AMOUNT];
        // check all horses and assign all required information
        for ( int num = 0; num < RaceUtility.HORSE_AMOUNT; num++ )
        {
            //assign the RaceHorse component to the list
            horses[num] = horseContainer.GetChild( num ).GetComponent<RaceHorse>();

            //assign necessary information to the component
            horses[num].inverse = inverse;
            horses[num].initialRotation = initialRotation;
            horses[num].lengthToRun = courseLength;
            horses[num].courseExtension = courseExtension;
            horses[num].course = course;
            horses[num].courseEntryIndex = courseEntryIndex;
            horses[num].tailIndex = tailEntryIndex;
            horses[num].horseNumber = num;
            horses[num].reset();                                                                        // re-initialize the horse race property

            horses[num].modelHorse.GetComponent<RaceHorseAnimation>().initialize( "horseJockeyGatein" );   // initialize the horse animation

            // Child num is both the RaceHorse holder and the root of the nested jockey path looked
            // up below.
            Transform props = horseContainer.GetChild( num );
            GameObject horseJockey = props.FindChild( "horseModel/horseJockey" ).gameObject;                // get reference to the jockey object
            RaceHorseAnimation cAnimation = horseJockey.GetComponent<RaceHorseAnimation>();                 // get reference to the animation controller
            cAnimation.trackGroundType = groundType;                                                        // assigns the current track ground type
        }

        // first horse leads, last horse trails
        leadingHorse = horses[0];
        // Container order sets the initial leader and loser before any ranking has run.
        losingHorse = horses[RaceUtility.HORSE_AMOUNT - 1];
    }

    //initialization function for speed
    public void setSpeeds( OneRaceData data )
    {
        // Loads the base calculation XML for the version named in the race data before any
        // RaceSpeeds is initialized.
        LoadCalcRaceBase instanceSpeedCalculator = new LoadCalcRaceBase();
        instanceSpeedCalculator.getCalcRaceBaseXml( data.raceData.calcRaceBaseTextVersion );

        //load calcraceInstance .. get the configurations
        speeds = new RaceSpeeds[RaceUtility.HORSE_AMOUNT];                                  // instanciate speeds for each race horse

        // A null horse leaves its speeds slot null.
        for ( int i = 0; i < horses.Length; i++ )
        {
            if ( horses[i] != null )
            {
                speeds[i] = new RaceSpeeds();
                speeds[i].initialize( i, data.raceData, (OneRaceHorseData)data.horseDataList[i] );                   // initialize the RaceSpeed configuration

                horses[i].speeds = speeds[i].speedArrayList;                                // give horse required reference to the speed configuration
                horses[i].middleSpeed = speeds[i].middleMaxSpeed;                           // other references
                horses[i].kakariSpeed = speeds[i].kakariMaxSpeed;
                horses[i].spirit = speeds[i].seriaiSpeed;
                // Sum of the three start-dash lengths; lastSpurtDist adds remainingMiddleLength to
                // the same sum, e.g. 100+200+300 and 800 give 600 and 1400.
                horses[i].startDashTotalDist = speeds[i].startDashAccelLength + speeds[i].startDashMaxSpeedLength + speeds[i].startDashMiddleLength;
                horses[i].lastSpurtDistRemainder = speeds[i].spurtLength + speeds[i].middleSpurtLength;
                horses[i].lastSpurtDist = speeds[i].startDashAccelLength + speeds[i].startDashMaxSpeedLength + speeds[i].startDashMiddleLength + speeds[i].remainingMiddleLength;
                horses[i].startWait = speeds[i].startWait;
                horses[i].excitement = speeds[i].excitement;
                horses[i].injuryLength = speeds[i].injuryLength;
                horses[i].runningStyle = speeds[i].runningStyle;
                horses[i].winCombo = speeds[i].raceWinCombo;
                horses[i].competitionStaminaBase = speeds[i].competitionStamina;
                horses[i].middleConsumptionStamina = speeds[i].middleConsumptionStamina;
                horses[i].spurtMaxSpeed = speeds[i].spurtMaxSpeed;
                horses[i].kakariCount = speeds[i].kakariCount;
                horses[i].horseName = speeds[i].horseName;
                horses[i].horseNumber = speeds[i].horseNumber;

                horses[i].debugGoodDistance = speeds[i].goodDistance;
                horses[i].debugStamina = speeds[i].calcStamina;
                horses[i].debugNowStamina = speeds[i].nowStamina;
                horses[i].debugMiddleSpurtLength = speeds[i].middleSpurtLength;
                horses[i].debugStartDashMaxSpeed = speeds[i].startDashMaxSpeed;
                horses[i].debugSpurtMaxSpeed = speeds[i].spurtMaxSpeed;
                horses[i].debugMiddleMaxSpeed = speeds[i].middleMaxSpeed;
                horses[i].debugSpurtLength = speeds[i].spurtLength;
                horses[i].debugSpurtLengthBase = speeds[i].spurtLengthBase;
                horses[i].debugNoStaminaLength = speeds[i].debugNoStaminaLength;
                horses[i].debugSeriaiSecond = speeds[i].debugSeriaiSecond;

                horses[i].raceCommentNumber = speeds[i].raceCommonNumber;
                horses[i].raceCommentGateTime = speeds[i].raceCommonGateTime;
            }
        }

        // calcOddsRank replaces oddsArray through ref with an array of its own and fills rankArray
        // in place.
        float[] oddsArray = new float[horses.Length];
        int[] rankArray = new int[horses.Length];
        // calcOddsRank reads speeds[k] for every k below horses.Length, so each slot must have
        // been created in the loop above.
        calcOddsRank( ref speeds, ref oddsArray, ref rankArray, horses.Length );

        // assign odds properties
        for ( int j = 0; j < horses.Length; j++ )
        {
            horses[j].winOdds = oddsArray[j];
            horses[j].popularityRank = rankArray[j];
        }

        // clear the speed configuration
        speeds = null;
    }

    /// <summary>
    /// Collects the table's values and sorts them with the default comparer; each key is cast to
    /// int by the foreach, and the values must be comparable with each other.
    /// </summary>
    public ArrayList SortHashtable( Hashtable inpHash, int max )
    {
        ArrayList list = new ArrayList();
        foreach ( int i in inpHash.Keys )
        {
            list.Add( inpHash[i] );
        }
        list.Sort();
        return list;
    }

    //movement management for horses
    public void move( float timeMultiplier = 1f )
    {
        // Stays true only if every horse checked in the second loop has finished.
        bool allFinished = true;

        // obtain a flow of running path
        ranking = determineRank();

        //controll horse movements by the ranking
        RaceHorse raceHorse = null;
        for ( int num = 0; num < RaceUtility.HORSE_AMOUNT; num++ )
        {
            if ( horses[ranking[num]] != null )
            {
                raceHorse = horses[ranking[num]];

                // check for end of the race
                if ( raceHorse.useModel && raceHorse.didFinish && !didDispatchEnd )
                {
                    Debug.Log( "Winning horse was " + winningHorse.horseName );
                    if ( this.RACE_FINISHED_EVENT != null )
                    {
                        this.RACE_FINISHED_EVENT();
                    }
                    // dispatch only once
                    didDispatchEnd = true;
                }

                // collision check
                if ( detectCollisions )
                {
                    detectCollisionRange( raceHorse );
                }

                //move the horse based on its calculation
                raceHorse.move( multiplier: timeMultiplier );

                // measure the distances and times
                measureDistances( raceHorse, num );

                //update distance & transform position
                if ( time.milliseconds % 30f == 0f )
                {
                    raceHorse.setNextSpeed( speedSetting : timeMultiplier );         // speed update is at an interval
                }
            }
        }

        // set skip attach assist
        if ( didSetSkip && !didSetSkipCheck )
        {
            didSetSkipCheck = true;
            for ( int num = 0; num < RaceUtility.HORSE_AMOUNT; num++ )
            {
                if ( !horses[num].useModel && areRacing )
                {
                    horses[num].skipAssign( 11, time.milliseconds, time.seconds );
                }
            }
        }

        // skip assist
        if ( skipFlag )
        {
            time.milliseconds = 0;

            for ( int num = 0; num < RaceUtility.HORSE_AMOUNT; num++ )
            {
                horses[num].skipReset();

                // apply camera and zoom
                if ( sensorIndex != -1 )
                {
                    applyOnlineJumpCamera();
                }

                time.milliseconds = horses[num].skipMilliseconds;
                time.seconds = horses[num].skipSeconds;
            }
            skipFlag = false;

        }

        // replay assist
        if ( didSetReplay && !didSetReplayCheck )
        {
            didSetReplayCheck = true;
            for ( int num = 0; num < RaceUtility.HORSE_AMOUNT; num++ )
            {
                horses[num].replayAssign();
            }
        }

        // check all horses and determine the closest
        for ( int num = 0; num < RaceUtility.HORSE_AMOUNT; num++ )
        {
            raceHorse = horses[ranking[num]];

            // define horse that finished race first
            if ( !raceHorse.useModel )
            {
                if ( raceHorse.didFinish && !didFastDispatchEnd )
                {
                    winningHorse = raceHorse;
                    didFastDispatchEnd = true;
                }

                if ( !raceHorse.didFinish )
                    allFinished = false;

                // A finisher is recorded once, while its finishTime is still 0, into slot
                // didFinishCount; the first horse recorded lands in slot 0 of resultRanking.
                if ( raceHorse.didFinish && raceHorse.finishTime == 0 )
                {
                    time.setTimeFinish( raceHorse );
                    resultRanking[didFinishCount] = raceHorse.horseNumber;
                    finishTime[didFinishCount] = raceHorse.finishTime;
                    firstTime4F[didFinishCount] = raceHorse.timeAt4F;
                    firstTime3F[didFinishCount] = raceHorse.timeAt3F;
                    raceCommentNumber[didFinishCount] = raceHorse.raceCommentNumber;
                    raceCommentGateTime[didFinishCount] = raceHorse.raceCommentGateTime;
                    didFinishCount++;
                }

                // Runs once for each non-model horse on every frame.
                checkShouldPlaySlowMotionReplay();
            }
        }

        // finish race
        if ( allFinished && !useModels )
        {
            areRacing = false;
        }

        // record time
        time.updateRaceTime();
    }

    /// <summary>
    /// Checks if we should be playing a slow motion replay based on these parameters. If so then we will trigger it.
    /// </summary>
    void checkShouldPlaySlowMotionReplay()
    {
        //don't play it if play slow motion flag is already on OR it has already been played back once for the player..
        if ( playSlowMotion )
            return;

        if ( winningHorse == null )
            return;


        //but have to give some frames in for where the two horses don't yet have a defined lead
        if ( winningHorse != null && passMeterAfterGoal )
            return;

        // E.g. on a 2000 course the latch sets once the winner passes 2001; the comparison below
        // still runs on that frame.
        if ( winningHorse != null && !passMeterAfterGoal && winningHorse.distanceTravelled > winningHorse.lengthToRun + 1f )
            passMeterAfterGoal = true;


        //check the winning horse against all other horses
        for ( int i = 0; i < horses.Length; i++ )
        {
            // Compares the winner with each other horse whose finish time is non-zero; a gap of
            // 0.02 or less, e.g. 61.50 against 61.52, turns slow motion on.
            if ( winningHorse != horses[i] && winningHorse.finishTime != 0 && horses[i].finishTime != 0 )
            {
                if ( Mathf.Abs( winningHorse.finishTime - horses[i].finishTime ) <= 0.02f )
                {
                    Debug.LogWarning( Mathf.Abs( winningHorse.distanceTravelled - horses[i].distanceTravelled ) );

                    playSlowMotion = true;

                    Debug.Log( "Play slow mo!" );
                    //and this needs to be determined too
                    if ( winningHorse == playerRaceHorse || horses[i] == playerRaceHorse )
                    {
                        playerInSlowMotion = true;
                        Debug.Log( "Player in slow mo!" );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Measures the 3F & 4F/5F times, indicates winning startup, and creates skip/replay flags
    /// </summary>
    void measureDistances( RaceHorse h, int iNum )
    {
        // record the running time at each point
        if ( !h.useModel && areRacing )
        {
            //record the time pass the 5 furlong marker
            if ( !didPass5f && h.distanceTravelled >= 1000 )
            {
                didPass5f = true;
                timeAtFirst5F = new Hashtable();
                timeAtFirst5F["fps"] = time.FPS;
                timeAtFirst5F["seconds"] = time.seconds;
                timeAtFirst5F["milliseconds"] = time.milliseconds;
            }

            //indicate the start pos of winning run
            if ( !didSetWinningRunPos && h.distanceTravelled >= (h.lengthToRun - 100) )
            {
                didSetWinningRunPos = true;
                winningRunStartPosition = new Vector3( h.transformX, h.transformY, h.transformZ );
            }

            // Each horse's 4F time is taken once at 800 before the finish and its 3F time once at
            // 600 before; both use per-horse flags.
            if ( !h.didPassFinal4F && h.distanceTravelled >= h.lengthToRun - 800 )
            {
                time.setTime4F( h );
                h.didPassFinal4F = true;
            }
            if ( !h.didPassFinal3F && h.distanceTravelled >= h.lengthToRun - 600 )
            {
                time.setTime3F( h );
                h.didPassFinal3F = true;
            }
            if ( !h.debugDidPass5F && h.distanceTravelled >= 1000 )
            {
                time.debugSetTimePass5F( h );
                h.debugDidPass5F = true;
            }

            // assign skip signal
            if ( !didSetSkip )
            {
                if ( 0 < skipTime )
                {
                    // test mode
                    if ( skipTime <= time.seconds )
                    {
                        didSetSkip = true;
                        // Captures the sensor camera state at the moment of a test-mode skip so
                        // that move can restore it.
                        assignOnlineJumpCamera();
                    }
                }
                else
                {
                    // regular mode
                    if ( (float)h.distanceTravelled >= (float)h.lengthToRun - SKIP_DIST )
                    {
                        didSetSkip = true;
                    }
                }
            }

            // assign replay signal
            if ( !didSetReplay && (float)h.distanceTravelled >= (float)h.lengthToRun - REPLAY_DIST )
            {
                didSetReplay = true;
            }
        }
    }

    //skip the race, do not use this item unless you need it
    public void skip()
    {
        // Only raises the flag; the next call to move performs the skip.
        skipFlag = true;
    }

    //display the replay, do not use this item unless you need it
    public void replay()
    {
        // Collisions stay off for the replay, and every horse is returned to its replay start.
        detectCollisions = false;

        for ( int num = 0; num < RaceUtility.HORSE_AMOUNT; num++ )
        {
            horses[num].replayReset();
        }

        // When the first two recorded finishers share a finish time, the winner's model is shifted
        // 0.24 along local x.
        if ( horses[resultRanking[0]].finishTime == horses[resultRanking[1]].finishTime )
        {
            horses[resultRanking[0]].transform.FindChild( "horseModel" ).localPosition = new Vector3( 0.24f, 0, 0 );
        }
    }

    /// <summary>
    /// Resets all the horses
    /// </summary>
    public void resetRace()
    {
        // Horses and clock are reset, but the did… flags and result arrays keep their values.
        areRacing = false;             //Race Controller State = ready

        for ( int num = 0; num < RaceUtility.HORSE_AMOUNT; num++ )
        {
            if ( horses[num] != null )
            {
                horses[num].reset();
                time.resetTime();
            }
        }
    }

    /// <summary>
    /// Only used for autopilot .. uses flag within accelsemiautopilot
    /// </summary>
    public void getLeadingHorse()
    {
        // Acts only on the call after checkSkipNextFrame is set. Any horse with rank 1 becomes the
        // leader and fires NEXT_FRAME_AFTER_SKIP_EVENT.
        if ( checkSkipNextFrame )
        {
            checkSkipNextFrame = false;

            for ( int index = 0; index < RaceUtility.HORSE_AMOUNT; index++ )
            {
                determineRank();

                if ( horses[index].rank == 1 )
                {
                    Debug.Log( "SET SKIP LEADING => " + horses[index].horseNumber );
                    leadingHorse = horses[index];

                    // used to replay movement of the horse
                    if ( this.NEXT_FRAME_AFTER_SKIP_EVENT != null )
                    {
                        this.NEXT_FRAME_AFTER_SKIP_EVENT();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grab reference to sensor index and zoom of the RaceSensor obj
    /// Retained for online mode
    /// </summary>
    private void assignOnlineJumpCamera()
    {
        // Reads the running sensor's index and zoom, then calls breakOut once the values have been
        // read.
        RaceSensorFast c = GameObject.Find( "horses" ).GetComponent<RaceSensorFast>();
        if ( c != null )
        {
            // The index is stored one lower than xmlIndex.
            sensorIndex = c.xmlIndex - 1;
            sensorZoom = c.zoom;
            c.breakOut();

            //save from scen
            sensorAssist["assistStartZoom"] = (float)c.startZoom;
            sensorAssist["assistEndZoom"] = (float)c.endZoom;
            sensorAssist["assistZoomTime"] = (float)c.zoomTime;
            sensorAssist["assistTimeValue"] = (float)c.timeValue;
            sensorAssist["assistTimerValue"] = (float)c.timerValue;
            sensorAssist["assistZoomValue"] = (float)c.zoomValue;

            Debug.LogWarning( "SkipTime" + skipTime + "(" + c.timeValue + ") , Set sensorZoom => " + sensorZoom );
        }
    }

    /// <summary>
    /// Restores the sensor index and four of the saved camera values; startZoom and endZoom are
    /// saved but not restored here.
    /// </summary>
    private void applyOnlineJumpCamera()
    {
        //get reference to RaceSensor
        GameObject.Find( "sensor" ).GetComponent<RaceSensor>().switchIndexAndSettings( sensorIndex );

        //and camera settings..
        RaceCameraAssist c = GameObject.Find( "Camera(3D)" ).GetComponent<RaceCameraAssist>();
        if ( c != null )
        {
            //restore
            c.zoomTime = (float)sensorAssist["assistZoomTime"];
            c.timeValue = (float)sensorAssist["assistTimeValue"];
            c.timerValue = (float)sensorAssist["assistTimerValue"];
            c.zoomValue = (float)sensorAssist["assistZoomValue"];
        }
    }

    public static void calcOddsRank( ref RaceSpeeds[] speeds, ref float[] oddsList, ref int[] oddsRankList, int maxCount )
    {
        //WIN ODDS
        float supportRateTotal = 0f;
        // Each horse's odds are computed against the sum of every support rate.
        for ( int k = 0; k < maxCount; k++ )
        {
            supportRateTotal += speeds[k].indexSupportRateCalculation;
        }

        oddsList = new float[maxCount];

        for ( int k = 0; k < maxCount; k++ )
        {
            oddsList[k] = speeds[k].calcWinOdds( supportRateTotal );
        }

        float[] sortedOdds = new float[maxCount];
        oddsList.CopyTo( sortedOdds, 0 );

        // Sorts the copy ascending, so index 0 holds the lowest odds.
        for ( int outer = 0; outer < sortedOdds.Length; outer++ )
        {
            for ( int index = outer; index < sortedOdds.Length; index++ )
            {
                if ( sortedOdds[outer] > sortedOdds[index] )
                {
                    float swap = sortedOdds[outer];
                    sortedOdds[outer] = sortedOdds[index];
                    sortedOdds[index] = swap;
                }
            }
        }

        // A horse's rank is one plus the position of its odds in the sorted copy. Each matched
        // slot becomes -1 so that ties take distinct ranks, e.g. odds 3.2, 1.5, 3.2 sort to 1.5,
        // 3.2, 3.2 and give ranks 2, 1, 3.
        for ( int index2 = 0; index2 < maxCount; index2++ )
        {
            int i = 0;
            while ( i < sortedOdds.Length )
            {
                if ( oddsList[index2] == sortedOdds[i] )
                {
                    sortedOdds[i] = -1f;
                    oddsRankList[index2] = i + 1;
                    break;
                }
                else
                {
                    i++;
                }
            }

            // i reaches maxCount only when no sorted slot matched, and that horse's rank entry is
            // left unchanged.
            if ( i == maxCount )
            {
                UtilityFunction.errorLog( "setSpeeds odds sort error!!!!!!!!!!!!" );
            }
        }
    }

    // determine the fast-burn performance
    public void setHorseFastBurnRank()
    {
        // Gives each horse its finishing position from resultRanking, counted from 1.
        for ( int i = 0; i < resultRanking.Length; i++ )
        {
            horses[resultRanking[i]].fastBurnRanking = i + 1;
        }
    }

    public bool areRacing
    {
        get
        {
            return _areRacing;
        }
        set
        {
            _areRacing = value;
        }
    }

    public float[,] course
    {
        get
        {
            return _course;
        }
        set
        {
            _course = value;
        }
    }

    public float[,] courseExtension
    {
        get
        {
            return _courseExtension;
        }
        set
        {
            _courseExtension = value;
        }
    }

    public uint courseEntryIndex
    {
        get
        {
            return _courseEntryIndex;
        }
        set
        {
            _courseEntryIndex = value;
        }
    }

    public uint tailEntryIndex
    {
        get
        {
            return _tailEntryIndex;
        }
        set
        {
            _tailEntryIndex = value;
        }
    }

    /// <summary>
    /// The getter reads horses[0] alone; the setter writes every horse.
    /// </summary>
    public bool useModels
    {
        get
        {
            return horses[0].useModel;
        }
        set
        {
            for ( int num = 0; num < RaceUtility.HORSE_AMOUNT; num++ )
            {
                horses[num].useModel = value;
            }
        }
    }

    public int[] resultRanking
    {
        get
        {
            return _resultRanking;
        }
        set
        {
            _resultRanking = value;
        }
    }

    public float[] finishTime
    {
        get
        {
            return _finishTime;
        }
        set
        {
            _finishTime = value;
        }
    }
    public float[] firstTime3F
    {
        get
        {
            return _firstTime3F;
        }
        set
        {
            _firstTime3F = value;
        }
    }
    public float[] firstTime4F
    {
        get
        {
            return _firstTime4F;
        }
        set
        {
            _firstTime4F = value;
        }
    }
    public int[] raceCommentGateTime
    {
        get
        {
            return _raceCommentGateTime;
        }
        set
        {
            _raceCommentGateTime = value;
        }
    }
    public int[] raceCommentNumber
    {
        get
        {
            return _raceCommentNumber;
        }
        set
        {
            _raceCommentNumber = value;
        }
    }

    public Vector3 winningRunStartPosition
    {
        get
        {
            return _winningRunStartPosition;
        }
        set
        {
            _winningRunStartPosition = value;
        }
    }

    public Hashtable timeAtFirst5F
    {
        get
        {
            return _timeAtFirst5F;
        }
        set
        {
            _timeAtFirst5F = value;
        }
    }

    public int skipTime
    {
        get
        {
            return _skipTime;
        }
        set
        {
            _skipTime = value;
        }
    }

    public bool detectCollisions
    {
        get
        {
            return _detectCollisions;
        }
        set
        {
            _detectCollisions = value;
        }
    }

    public RaceHorse winningHorse
    {
        get
        {
            return _winningHorse;
        }
        set
        {
            _winningHorse = value;
        }
    }

}
