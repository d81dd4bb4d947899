/*
 * Holds the data for one race and for each horse in it, filled from server values that arrive as
 * Hashtables. OneRaceRaceData.init reads values wrapped as JSONObject and parses their str text.
 * OneRaceHorseData.init reads values stored directly as strings. In both, a few keys are optional
 * and get defaults, while every other key must be present and numeric. A missing or malformed
 * required value throws partway through init, so the fields set before it keep their new values
 * and the ones after it keep their old values.
 */
using System.Collections;
using UnityEngine;

//====================================================================================================
/// <summary>
/// １つのレースの状態を保持するクラス（コースの情報や出場馬一覧）
/// </summary>
//====================================================================================================
public class OneRaceRaceData
{
	/// <summary>
	/// race_type, online_race_type and friend_race_type are optional and fall back to 0 when their
	/// keys are absent; the fields from open_id to skip_time, except randSeed, are required by
	/// init.
	/// </summary>
	public int race_type;
	public int online_race_type;
	public int friend_race_type;
	public string calcRaceBaseTextVersion;
	public int open_id;
	public int race_id;
	public int date;
	public int number;
	public string name;
	public int rank;
	public int number_color;
	public int racetrack_id;
	public int ground;
	public int inout;
	public int distance;
	public int age_lower;
	public int age_apper;
	public int special_condition;
	public int money;
	public int weather;
	public int grass_condition;
	public int dirt_condition;
	public int aw_condition;
	public int randSeed;
	public int skip_time;

    /// <summary>
    /// init never assigns racePace, so it keeps this default of 2 unless other code changes it.
    /// </summary>
    public int racePace = 2;

    /** 
    * コンストラクタ */
    public OneRaceRaceData() {
    }

    /** 
    * 初期化 */
    public void init(Hashtable list) {
        // ContainsKey only covers a missing key; if the key is present with a null value, the cast
        // yields null and reading str throws.
        if (list.ContainsKey("race_type")) {
            race_type = int.Parse(((JSONObject)list["race_type"]).str);
        } else {
            race_type = 0;
        }
        if (list.ContainsKey("online_race_type")) {
            online_race_type = int.Parse(((JSONObject)list["online_race_type"]).str);
        } else {
            online_race_type = 0;
        }
        if (list.ContainsKey("friend_race_type")) {
            friend_race_type = int.Parse(((JSONObject)list["friend_race_type"]).str);
        } else {
            friend_race_type = 0;
        }
        if (list.ContainsKey("calcRaceBaseTextVersion")) {
            calcRaceBaseTextVersion = ((JSONObject)list["calcRaceBaseTextVersion"]).str;
        } else {
            // The fallback is the literal text "new", not an empty value, so code that reads
            // calcRaceBaseTextVersion always gets a non-null string when the key is absent.
            calcRaceBaseTextVersion = "new";
        }
        // Each required key goes through the same path: a missing key gives null, the JSONObject
        // cast passes it through, and reading str then throws NullReferenceException. Non-numeric
        // text makes int.Parse throw FormatException.
        open_id = int.Parse(((JSONObject)list["open_id"]).str);
        race_id = int.Parse(((JSONObject)list["race_id"]).str);
        date = int.Parse(((JSONObject)list["date"]).str);
        number = int.Parse(((JSONObject)list["number"]).str);
        // The race name arrives URL-escaped and is decoded here, so escape sequences become their
        // characters before display.
        name = WWW.UnEscapeURL(((JSONObject)list["name"]).str);
        rank = int.Parse(((JSONObject)list["rank"]).str);
        number_color = int.Parse(((JSONObject)list["number_color"]).str);
        racetrack_id = int.Parse(((JSONObject)list["racetrack_id"]).str);
        ground = int.Parse(((JSONObject)list["ground"]).str);
        // The server key is course_inout even though the field is named inout.
        inout = int.Parse(((JSONObject)list["course_inout"]).str);
        distance = int.Parse(((JSONObject)list["distance"]).str);
        age_lower = int.Parse(((JSONObject)list["age_lower"]).str);
        age_apper = int.Parse(((JSONObject)list["age_apper"]).str);
        special_condition = int.Parse(((JSONObject)list["special_condition"]).str);
        money = int.Parse(((JSONObject)list["money"]).str);
        weather = int.Parse(((JSONObject)list["weather"]).str);
        grass_condition = int.Parse(((JSONObject)list["grass_condition"]).str);
        dirt_condition = int.Parse(((JSONObject)list["dirt_condition"]).str);
        aw_condition = int.Parse(((JSONObject)list["aw_condition"]).str);
        randSeed = 0;
        // This tests the indexer value rather than ContainsKey, and Hashtable returns null for a
        // missing key. So an absent key and a key with a null value both leave randSeed at 0.
        if (list["rand_seed"] != null) {
            randSeed = int.Parse(((JSONObject)list["rand_seed"]).str);
        }
        skip_time = int.Parse(((JSONObject)list["skip_time"]).str);
    }
}
//====================================================================================================
/// <summary>
/// １つのレースに出場する馬の状態を保持するクラス（馬のパラメータや騎手のパラメータ）
/// </summary>
//====================================================================================================
public class OneRaceHorseData
{
	/// <summary>
	/// ranking, time, time3f, time4f and the two raceComment fields are not read from the input;
	/// init sets them to fixed starting values each time.
	/// </summary>
	public int ranking;
	public float time;
	public float time3f;   // 3F時計
	public float time4f;   // 4F時計
	public int raceCommentNumber;
	public int raceCommentGateTime;
	public int pointerType;
	public bool mine_flg;
	public int original_number;
	public int number;
	public int horse_id;
	public string name;
	public int phylesis_id;
	public int sex;
    public int hair_color;
    public int head_whitespot;
    public int leg_whitespot_fl;
    public int leg_whitespot_fr;
    public int leg_whitespot_bl;
    public int leg_whitespot_br;
	public int generation;
	public int all_money;
	public int reception_money;
    public int running_style;
	public int age;
	public int race_count;
	public int race_win_count;
	public int race_win_combo;
	public int g1_win_count;
	public int mentality;
	public int tired;
	public int old_weight;
	public int weight;
	public int stamina;
    public int distance;
    public int speed;
    public int accelerate;
    public int spirit;
    public int temperament;
    public int gate;
    public int fr;
    public int stalker;
    public int sotp;
    public int offer;
    public int dirt;
    public int bad_track;
    public int small_turning_circle;
    public int anti_clockwise;
    public int clockwise;
    public int slope;
    public int best_weight;
    public int good_distance;
    public int growth_peak;
    public int growth_duration;
    public int health;
    public string open_status;
    public int open_status_now;
    public int uniform_type;
    public int uniform_color;
    public int uniform_pattern_color;
    public int hood_color;
    public int shadowroll_color;
    public int bandage_color;
    public int jockey_id;
	public string jockey_full_name;
	public string jockey_short_name;
	public bool jockey_excite_invalidity;
	public string owner_name;
	/// <summary>
	/// odds and oddsRanking are always zeroed by init, while fix_odds and fix_oddsRanking come from
	/// the input when present.
	/// </summary>
	public float odds;
	public int oddsRanking;
	public float fix_odds;
	public int fix_oddsRanking;


    //==========================================================
    /// <summary>
    /// コンストラクタ
    /// </summary>
    //==========================================================
    public OneRaceHorseData() {
    }

    //==========================================================
    /// <summary>
    /// 初期化
    /// </summary>
    //==========================================================
    public void init(Hashtable list) {
		// init resets these starting values on every call, so a reused instance does not carry
		// results from an earlier race.
		this.ranking = 12;
		this.time = 30000.0f;
		this.time3f = 30000.0f;
		this.time4f = 30000.0f;
        this.raceCommentNumber = 0;
        this.raceCommentGateTime = 0;
		// Only the text "1" parses to 1 and sets mine_flg to true; "0" or any other number gives
		// false, and non-numeric text throws.
		if( int.Parse((string)list["mine_flg"]) == 1)
		{
			this.mine_flg = true;
		}
		else
        {
			this.mine_flg = false;
		}
		// String concatenation turns a null value into empty text, so this log line succeeds even
		// when a key is missing. The next line parses accelerate and throws before any stat field
		// is assigned.
		Debug.Log("start" + WWW.UnEscapeURL((string) list["name"]) + " = " + list["accelerate"] + " = " + list["speed"] + " = " + list["spirit"]);
		Debug.Log(int.Parse((string)list["accelerate"]));
        // From here on, every value is cast to string and parsed with int.Parse. A missing key
        // gives int.Parse(null), which throws ArgumentNullException, and text that is not a number
        // throws FormatException.
        original_number = int.Parse((string)list["original_number"]);
        number = int.Parse((string)list["number"]);
        horse_id = int.Parse((string)list["horse_id"]);
        phylesis_id = int.Parse((string)list["phylesis_id"]);
        sex = int.Parse((string)list["sex"]);
        hair_color = int.Parse((string)list["hair_color"]);
        head_whitespot = int.Parse((string)list["head_whitespot"]);
        leg_whitespot_fl = int.Parse((string)list["leg_whitespot_fl"]);
        leg_whitespot_fr = int.Parse((string)list["leg_whitespot_fr"]);
        leg_whitespot_bl = int.Parse((string)list["leg_whitespot_bl"]);
        leg_whitespot_br = int.Parse((string)list["leg_whitespot_br"]);
        generation = int.Parse((string)list["generation"]);
        all_money = int.Parse((string)list["all_money"]);
        reception_money = int.Parse((string)list["reception_money"]);
        running_style = int.Parse((string)list["running_style"]);
        age = int.Parse((string)list["age"]);
        race_count = int.Parse((string)list["race_count"]);
        race_win_count = int.Parse((string)list["race_win_count"]);
        race_win_combo = int.Parse((string)list["race_win_combo"]);
        g1_win_count = int.Parse((string)list["g1_win_count"]);
        mentality = int.Parse((string)list["mentality"]);
        tired = int.Parse((string)list["tired"]);
        old_weight = int.Parse((string)list["old_weight"]);
        weight = int.Parse((string)list["weight"]);
        stamina = int.Parse((string)list["stamina"]);
        distance = int.Parse((string)list["distance"]);
        speed = int.Parse((string)list["speed"]);
        accelerate = int.Parse((string)list["accelerate"]);
        spirit = int.Parse((string)list["spirit"]);
        temperament = int.Parse((string)list["temperament"]);
        gate = int.Parse((string)list["gate"]);
        fr = int.Parse((string)list["fr"]);
        stalker = int.Parse((string)list["stalker"]);
        sotp = int.Parse((string)list["sotp"]);
        offer = int.Parse((string)list["offer"]);
        dirt = int.Parse((string)list["dirt"]);
        bad_track = int.Parse((string)list["bad_track"]);
        small_turning_circle = int.Parse((string)list["small_turning_circle"]);
        anti_clockwise = int.Parse((string)list["anti_clockwise"]);
        clockwise = int.Parse((string)list["clockwise"]);
        slope = int.Parse((string)list["slope"]);
        best_weight = int.Parse((string)list["best_weight"]);
        good_distance = int.Parse((string)list["good_distance"]);
        growth_peak = int.Parse((string)list["growth_peak"]);
        growth_duration = int.Parse((string)list["growth_duration"]);
        health = int.Parse((string)list["health"]);
        // open_status is kept as decoded text, while open_status_now is not read from the input
        // and starts at -1.
        open_status = WWW.UnEscapeURL((string)list["open_status"]);
        open_status_now = -1;
        // Like the race name, the horse, jockey and owner names arrive URL-escaped and are decoded
        // before they are stored.
        name = WWW.UnEscapeURL((string)list["name"]);
        uniform_type = int.Parse((string)list["uniform_type"]);
        uniform_color = int.Parse((string)list["uniform_color"]);
        uniform_pattern_color = int.Parse((string)list["uniform_pattern_color"]);
        hood_color = int.Parse((string)list["hood_color"]);
        shadowroll_color = int.Parse((string)list["shadowroll_color"]);
        bandage_color = int.Parse((string)list["bandage_color"]);
        jockey_id = int.Parse((string)list["jockey_id"]);
        jockey_full_name = WWW.UnEscapeURL((string)list["jockey_full_name"]);
        jockey_short_name = WWW.UnEscapeURL((string)list["jockey_short_name"]);
		// This follows the same rule as mine_flg: only 1 gives true.
		jockey_excite_invalidity = int.Parse((string)list["jockey_excite_invalidity"]) == 1 ? true : false;
        owner_name = WWW.UnEscapeURL((string)list["owner_name"]);
        odds = 0.0f;
        oddsRanking = 0;
        // Both keys must exist together. For example, if fix_odds is present but fix_oddsRanking
        // is missing, both fields fall back to 0.
        if (list.ContainsKey("fix_odds") && list.ContainsKey("fix_oddsRanking")) {
            // float.Parse uses the invariant culture, so the server's dot decimal separator is read
            // the same on every device.
            fix_odds = float.Parse((string)list["fix_odds"], System.Globalization.CultureInfo.InvariantCulture);
            fix_oddsRanking = int.Parse((string)list["fix_oddsRanking"]);
        } else {
            fix_odds = 0.0f;
            fix_oddsRanking = 0;
        }
        // pointerType is required and is parsed last, so a missing pointerType throws only after
        // every other field has been set.
        pointerType = int.Parse((string)list["pointerType"]);
        Debug.Log(this.name + " = " + this.jockey_full_name + " = " + this.mine_flg);
    }
}
