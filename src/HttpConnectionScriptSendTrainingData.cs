/*
 * Sends one training order for a horse and unpacks the outcome into many public fields.
 * reciveResultData branches on update_flag. A value of 1 fills the player's and opponent's
 * appearance, the stats before and after training, and condition values. A value of 2 fills
 * hasItem and the itemInfo table, and any other value fills nothing. _trainingFlag, also exposed
 * through the trainingFlag property, records which branch ran. Fields the chosen branch does not
 * touch keep whatever an earlier call left in them.
 */
using System.Collections;

public class HttpConnectionScriptSendTrainingData : HttpConnectionScriptBase {

	//
	// メンバ変数定義
	//
	// 調教フラグ
	//　1:調教成功, 
	//  2:アイテム不足
	public int _trainingFlag;									// 調教フラグ
	
	/// <summary>
	/// Filled only when update_flag is 1, each by int.Parse of the matching player_ key.
	/// </summary>
	public  int    playerUniformType;                // 競走馬の勝負服の形
    public  int    playerUniformColor;               // 競走馬の勝負服の色
    public  int    playerUniformPatternColor;        // 競走馬の勝負服のパターン色
    public  int    playerUniformHelmetColor;         // 競走馬の勝負服の帽子色
    public  int    playerHoodColor;                  // 競走馬のフード色
    public  int    playerShadowrollColor;            // 競走馬の頭絡色
    public  int    playerBandageColor;               // 競走馬のバンテージ色
    /// <summary>
    /// opponentOwnerName and opponentHorseName are copied as raw strings; every other opponent
    /// value is parsed as an integer.
    /// </summary>
    public	int    opponentFriendFlag;               // 対戦相手馬がフレンドかどうか
    public  string opponentOwnerName;                // 対戦相手馬のオーナー名
    public  int    opponentUniformType;              // 対戦相手馬の勝負服の形
    public  int    opponentUniformColor;             // 対戦相手馬の勝負服の色
    public  int    opponentUniformPatternColor;      // 対戦相手馬の勝負服のパターン色
    public  int    opponentUniformHelmetColor;       // 対戦相手馬の勝負服の帽子色
    public  int    opponentHoodColor;                // 対戦相手馬のフード色
    public  int    opponentShadowrollColor;          // 対戦相手馬の頭絡色
    public  int    opponentBandageColor;             // 対戦相手馬のバンテージ色
    public  string opponentHorseName;                // 対戦相手馬の馬名
    public  int    opponentHairColor;                // 対戦相手馬の毛色
    public  int    opponentHeadWhitespot;            // 対戦相手馬の頭の模様
    public  int    opponentLegWhitespotFL;           // 対戦相手馬の前足左の模様
    public  int    opponentLegWhitespotFR;           // 対戦相手馬の前足右の模様
    public  int    opponentLegWhitespotBL;           // 対戦相手馬の後足左の模様
    public  int    opponentLegWhitespotBR;           // 対戦相手馬の後足右の模様
	
    /// <summary>
    /// The distance value in this group is a string copied unparsed; the rest are integers.
    /// </summary>
    public	int	   beforeSpeedPercent;				// 調教前の速さ
    public	int	   beforeStaminaPercent;			// 調教前の勝負根性
    public	int	   beforeAcceleratePercent;			// 調教前の加速力
    public	string beforeDistanceParam;				// 調教前の距離
    public	int	   beforeGatePercent;				// 調教前のゲート
    public	int	   beforeTemperamentPercent;		// 調教前のテンパー
    public	int	   beforeSpiritPercent;				// 調教前の精神
    
    /// <summary>
    /// Rank ids are parsed as integers and set only in the update_flag 1 branch.
    /// </summary>
    public	int	   afterSpeedRankId;				// 調教後の速さランクID
    public	int	   afterStaminaRankId;				// 調教後の勝負根性ランクID
    public	int	   afterAccelerateRankId;			// 調教後の加速力ランクID
    public	int	   afterGateRankId;					// 調教後のゲートランクID
    public	int	   afterTemperamentRankId;			// 調教後のテンパーランクID
    public	int	   afterSpiritRankId;				// 調教後の精神ランクID
    
    public	int	   afterSpeedPercent;				// 調教後の速さ%
    public	int	   afterStaminaPercent;				// 調教後の勝負根性%
    public	int	   afterAcceleratePercent;			// 調教後の加速力%
    public	string afterDistanceParam;				// 調教後の距離
    public	int	   afterGatePercent;				// 調教後のゲート%
    public	int	   afterTemperamentPercent;			// 調教後のテンパー%
    public	int	   afterSpiritPercent;				// 調教後の精神%
    
    public	int	   distanceNowAsItIs;				// 現行の距離を継続 0：以外 1：継続

    public	float  paraTired;						// 疲労度
    public	int    paraWeight;						// 現在の体重
    public	int	   paraBestWeight;					// 適正体重
    public	int	   paraMentality;					// 適正精神力
    /// <summary>
    /// Filled from the reply key para_mentality_force.
    /// </summary>
    public	int	   paraNentalityForce;				// 精神力 指定

	/// <summary>
	/// Rebuilt only when update_flag is 2, mapping each key to its string value.
	/// </summary>
	public System.Collections.Hashtable itemInfo;	// アイテム情報

	/// <summary>
	/// Reset to false at the start of every parse.
	/// </summary>
	public bool hasItem;							// アイテム保有フラグ（調教失敗時のみ使用） 

	public HttpConnectionScriptSendTrainingData() {
	}
		
	/// <summary>
	/// All four values are sent as integers under item, run, order and horse_id.
	/// </summary>
	public bool initSendData(int trainingItem, int trainingRun, int trainingOrder, int trainingMyHorseId) {

		setUrl( UtilityFunction.makeURL( "game", "training/index" ));

		Hashtable sendData = new Hashtable();
		sendData.Add( "item", trainingItem );
		sendData.Add( "run", trainingRun );
		sendData.Add( "order", trainingOrder );
		sendData.Add( "horse_id", trainingMyHorseId );
		

		setFormData( sendData );
		
		return true;            		// 成功
	}
	
	//
	// 受信データの解析
	//   戻り値：判定が必要な情報
	//
	public override bool reciveResultData(Hashtable reciveData) {

		// Clearing these first means a reply whose update_flag is neither 1 nor 2 reports 0 and no
		// item.
		_trainingFlag = 0; // 初期化
		hasItem = false;
 
        // update_flag and hasItem are URL-unescaped before parsing; the other numeric keys are
        // parsed directly.
        int update_flag = int.Parse( UnityEngine.WWW.UnEscapeURL(((JSONObject)reciveData[ "update_flag" ]).str) ); 
        
        // Every key in this branch must be present and parse. One missing or malformed key throws,
        // leaving _trainingFlag at 1 and the later fields unchanged.
        if( update_flag == 1 ){
			this._trainingFlag = 1;
        	this.playerUniformType = int.Parse( ((JSONObject)reciveData[ "player_uniform_type" ]).str);
        	this.playerUniformColor = int.Parse( ((JSONObject)reciveData[ "player_uniform_color" ]).str);
        	this.playerUniformPatternColor = int.Parse( ((JSONObject)reciveData[ "player_uniform_pattern_color" ]).str);
        	this.playerUniformHelmetColor = int.Parse( ((JSONObject)reciveData[ "player_uniform_helmet_color" ]).str);
        	this.playerHoodColor = int.Parse( ((JSONObject)reciveData[ "player_hood_color" ]).str);
        	this.playerShadowrollColor = int.Parse( ((JSONObject)reciveData[ "player_shadowroll_color" ]).str);
        	this.playerBandageColor = int.Parse( ((JSONObject)reciveData[ "player_bandage_color" ]).str);
        	this.opponentFriendFlag = int.Parse( ((JSONObject)reciveData[ "opponent_friend_flag" ]).str);
        	this.opponentOwnerName = ((JSONObject)reciveData[ "opponent_owner_name" ]).str;
        	this.opponentUniformType = int.Parse( ((JSONObject)reciveData[ "opponent_uniform_type" ]).str);
        	this.opponentUniformColor = int.Parse( ((JSONObject)reciveData[ "opponent_uniform_color" ]).str);
        	this.opponentUniformPatternColor = int.Parse( ((JSONObject)reciveData[ "opponent_uniform_pattern_color" ]).str);
        	this.opponentUniformHelmetColor = int.Parse( ((JSONObject)reciveData[ "opponent_uniform_helmet_color" ]).str);
        	this.opponentHoodColor = int.Parse( ((JSONObject)reciveData[ "opponent_hood_color" ]).str);
        	this.opponentShadowrollColor = int.Parse( ((JSONObject)reciveData[ "opponent_shadowroll_color" ]).str);
        	this.opponentBandageColor = int.Parse( ((JSONObject)reciveData[ "opponent_bandage_color" ]).str);
        	this.opponentHorseName = ((JSONObject)reciveData[ "opponent_horse_name" ]).str;
        	this.opponentHairColor = int.Parse( ((JSONObject)reciveData[ "opponent_hair_color" ]).str);
        	this.opponentHeadWhitespot = int.Parse( ((JSONObject)reciveData[ "opponent_head_whitespot" ]).str);
        	this.opponentLegWhitespotFL = int.Parse( ((JSONObject)reciveData[ "opponent_leg_whitespot_fl" ]).str);
        	this.opponentLegWhitespotFR = int.Parse( ((JSONObject)reciveData[ "opponent_leg_whitespot_fr" ]).str);
        	this.opponentLegWhitespotBL = int.Parse( ((JSONObject)reciveData[ "opponent_leg_whitespot_bl" ]).str);
        	this.opponentLegWhitespotBR = int.Parse( ((JSONObject)reciveData[ "opponent_leg_whitespot_br" ]).str);
        	this.beforeSpeedPercent = int.Parse( ((JSONObject)reciveData[ "before_speed_percent" ]).str);
        	this.beforeStaminaPercent = int.Parse( ((JSONObject)reciveData[ "before_stamina_percent" ]).str);
        	this.beforeAcceleratePercent = int.Parse( ((JSONObject)reciveData[ "before_accelerate_percent" ]).str);
        	this.beforeDistanceParam = ((JSONObject)reciveData[ "before_distance_param" ]).str;
        	this.beforeGatePercent = int.Parse( ((JSONObject)reciveData[ "before_gate_percent" ]).str);
        	this.beforeTemperamentPercent = int.Parse( ((JSONObject)reciveData[ "before_temperament_percent" ]).str);
        	this.beforeSpiritPercent = int.Parse( ((JSONObject)reciveData[ "before_spirit_percent" ]).str);
        	this.afterSpeedRankId = int.Parse( ((JSONObject)reciveData[ "after_speed_rank_id" ]).str);
        	this.afterStaminaRankId = int.Parse( ((JSONObject)reciveData[ "after_stamina_rank_id" ]).str);
        	this.afterAccelerateRankId = int.Parse( ((JSONObject)reciveData[ "after_accelerate_rank_id" ]).str);
        	this.afterGateRankId = int.Parse( ((JSONObject)reciveData[ "after_gate_rank_id" ]).str);
        	this.afterTemperamentRankId = int.Parse( ((JSONObject)reciveData[ "after_temperament_rank_id" ]).str);
        	this.afterSpiritRankId = int.Parse( ((JSONObject)reciveData[ "after_spirit_rank_id" ]).str);
        	this.afterSpeedPercent = int.Parse( ((JSONObject)reciveData[ "after_speed_percent" ]).str);
        	this.afterStaminaPercent = int.Parse( ((JSONObject)reciveData[ "after_stamina_percent" ]).str);
        	this.afterAcceleratePercent = int.Parse( ((JSONObject)reciveData[ "after_accelerate_percent" ]).str);
        	this.afterDistanceParam = ((JSONObject)reciveData[ "after_distance_param" ]).str;
        	this.afterGatePercent = int.Parse( ((JSONObject)reciveData[ "after_gate_percent" ]).str);
        	this.afterTemperamentPercent = int.Parse( ((JSONObject)reciveData[ "after_temperament_percent" ]).str);
        	this.afterSpiritPercent = int.Parse( ((JSONObject)reciveData[ "after_spirit_percent" ]).str);
        	
        	// Parsed with the invariant culture, so "0.75" reads as 0.75 even on a device whose
        	// locale uses a comma as the decimal separator.
        	this.paraTired = float.Parse( ((JSONObject)reciveData[ "para_tired" ]).str, System.Globalization.CultureInfo.InvariantCulture);
        	this.paraWeight = int.Parse( ((JSONObject)reciveData[ "para_weight" ]).str);
        	this.paraBestWeight = int.Parse( ((JSONObject)reciveData[ "para_best_weight" ]).str);
        	this.paraMentality = int.Parse( ((JSONObject)reciveData[ "para_mentality" ]).str);
        	// The field name and the reply key differ here, so renaming either one must keep this
        	// pairing.
        	this.paraNentalityForce = int.Parse( ((JSONObject)reciveData[ "para_mentality_force" ]).str);
       	} else if( update_flag == 2 ) {


        	// Set before hasItem is parsed, so a failure there still reports 2.
        	this._trainingFlag = 2;
        	
        	// Only the value 1 sets hasItem; 0 or any other number leaves it false.
        	if( int.Parse ( UnityEngine.WWW.UnEscapeURL(  ((JSONObject)reciveData[ "hasItem" ]).str ) ) == 1 ) this.hasItem = true;
        	else this.hasItem = false;
        	
 			// A fresh table replaces any item info from an earlier reply.
 			this.itemInfo = new System.Collections.Hashtable();
			// item_info is re-parsed from its text, and a repeated key makes Add throw.
			JSONObject dataObj = new JSONObject( reciveData[ "item_info" ].ToString() );
        	
        	for( int i = 0; i < dataObj.list.Count; i++)
        	{
	            string key = (string)dataObj.keys[i];
	            string val = ((JSONObject)dataObj.list[i]).str;
	            itemInfo.Add( ( object ) key, ( object ) val );
	            
			}
			
			
		}

   		// Returns true in every branch, including an unknown flag, so failures surface only as
   		// exceptions.
   		return true;
	}
	
	
	/// <summary>
	/// The setter writes the same backing field, so a value set here is overwritten by the next
	/// reciveResultData.
	/// </summary>
	public int trainingFlag {
		get { return this._trainingFlag; }
		set { this._trainingFlag = value; }
	}
}
