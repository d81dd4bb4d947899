/*
 * Holds one race: the race record and a list of per-horse records parsed from received data, later
 * filled with precomputed results. It builds the result JSON sent to the server, and while doing
 * so chooses which hidden parameter to reveal for the player's horse. It does this by testing
 * condition codes against the race's ground, distance, track and going. getRacePace sets the race
 * pace from the most common running style plus MyRand draws.
 */
using System;
using System.Collections;

using UnityEngine;

public class OneRaceData
{
    
	public OneRaceRaceData raceData;            //レースデータ
	public ArrayList horseDataList; //レース馬データ

	public OneRaceData()
	{
	}
	
	
	//Hashtableっていうキーから値の照合ができる配列
	public void init(Hashtable reciveData)
	{
		// reciveData must hold "horse_array" as a JSONObject; each element becomes one horse
		// record in list order.
		raceData = new OneRaceRaceData();
		raceData.init(reciveData);
		
		horseDataList = new ArrayList();
				
		//馬のデータを出す（動的に変わるようにしてる）
		foreach (var item in ((JSONObject)reciveData["horse_array"]).list)
		{
            Debug.Log(item.ToString());

			// Each horse is reparsed from its text and flattened into a Hashtable of key to the
			// value's str, so OneRaceHorseData.init receives values keyed by field name; a
			// duplicate key makes Hashtable.Add throw.
			JSONObject json = new JSONObject(item.ToString());
			
			Hashtable hash = new Hashtable();
			
			for (int i = 0; i < json.list.Count; i++)
			{
				string key = (string)json.keys[i];
                string value = ((JSONObject)json.list[i]).str;
				hash.Add(key, value);
			}
			
			OneRaceHorseData oneRaceHorseData = new OneRaceHorseData();
			oneRaceHorseData.init(hash);

			horseDataList.Add(oneRaceHorseData);
		}
	}
	
	public void addResultDataToOneRaceHorseData(Hashtable allData)
	{
		foreach (OneRaceHorseData data in horseDataList)
		{
			// allData is keyed by each horse's number. Every value is unboxed with a cast, so it
			// must hold exactly int or float as written, or the cast throws.
			Hashtable horseData = (Hashtable)allData[data.number];
			data.ranking = (int)horseData["ranking"];
			data.time    = (float)horseData["time"];
            data.time3f = (float)horseData["time3f"];
            data.time4f = (float)horseData["time4f"];
			data.raceCommentNumber = (int)horseData["raceCommentNumber"];
			data.raceCommentGateTime = (int)horseData["raceCommentGateTime"];

		}
	}
	
	/// <summary>
	/// Changes only the player's horse with a matching id; a speed of 0 leaves the existing speed
	/// unchanged.
	/// </summary>
	public void addIndication(int horseId, int runningStyle, int speed)
	{
		foreach (OneRaceHorseData data in horseDataList)
		{
			if (data.horse_id == horseId &&
			    data.mine_flg == true)
			{
				data.running_style = runningStyle;
				if (speed != 0)
				{
					data.speed         = speed;
				}
			}
		}
	}

	//レース結果送信用
	public string getResultData()
	{
        // Builds one JSON object keyed by horse number, holding mostly string fields. For the
        // player's horse it computes the revealed parameter and also stores it in open_status_now,
        // which LayerRaceResult later reads; other horses send the number 0.
        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);

		foreach (OneRaceHorseData data in horseDataList)
		{
            JSONObject result = new JSONObject(JSONObject.Type.OBJECT);

            if (data.mine_flg)
            {
                result.AddField("mine_flag", "1");
            }
            else
            {
                result.AddField("mine_flag", "0");
            }
            result.AddField("original_number", data.original_number.ToString());
            result.AddField("horse_id", data.horse_id.ToString());
            result.AddField("ranking", data.ranking.ToString());
            result.AddField("running_style", data.running_style.ToString());
            result.AddField("grass_condition", raceData.grass_condition);
            result.AddField("dirt_condition", raceData.dirt_condition);
            result.AddField("aw_condition", raceData.aw_condition);
            // Time is floored to hundredths: 83.479 becomes 8347.
            int time = (int)Mathf.Floor(data.time * 100f);
            result.AddField("time", time.ToString());
            if (data.mine_flg)
            {
                int open_status_param = getVisibleParam(data);
                result.AddField("open_status_param", open_status_param.ToString());
                data.open_status_now = open_status_param;
            }
            else
            {
                result.AddField("open_status_param", 0);
            }

            json.AddField(data.number.ToString(), result);
		}
        return json.print();
	}
	
	
	//一位の馬を取得する
	public OneRaceHorseData getWinenrHorse()
	{
		// Returns the first horse with ranking 0, or null when none has it.
		foreach (OneRaceHorseData data in horseDataList)
		{
			if (data.ranking == 0)
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// open_status is a comma list of marked codes, each of which must parse as an int. Null
	/// returns -1; an empty first entry leaves all codes 0..10 unmarked; up to 11 entries mark the
	/// listed codes; more than 11 leaves both lists empty and returns 10. Unmarked codes are tried
	/// first in ascending order, then marked ones, and the first whose condition holds wins. For
	/// example "3" on a race with ground 1 returns 0 before code 3 is tried.
	/// </summary>
	public int getVisibleParam(OneRaceHorseData horse)
	{
		
		if (horse.open_status == null)
		{
			return -1;
		}     
		string[] split = horse.open_status.Split(',');
		ArrayList noMarkVisibles = new ArrayList();
		ArrayList markVisibles = new ArrayList();
		
		if (split[0].CompareTo("") == 0)
		{
			//hideParam未設定
			
			for (int i = 0; i < 11; i++)
			{
				noMarkVisibles.Add(i);
			}
			
		}else if (split.Length <= 11){
			//hideParam <= 11
			
			bool flg = false;
			for (int i = 0; i < 11; i++)
			{
				for (int j = 0; j < split.Length; j++)
				{
					if (int.Parse(split[j]) == i)
					{
						markVisibles.Add(i);
						flg = true;
						break;
					}
				}
				if (flg == false)
				{
					noMarkVisibles.Add(i);
				}
				flg = false;
			}
		}
		noMarkVisibles.TrimToSize();
		markVisibles.TrimToSize();

		//目印が付いていない条件に合致するかどうか
		for (int i = 0; i < noMarkVisibles.Count; i++)
		{
			int result = checkVisibleParam(horse, (int)noMarkVisibles[i]); 
			if (result != -1)
			{
            
				return result;
			}
		}

		//目印がついている条件に合致するかどうか
		for (int i = 0; i < markVisibles.Count; i++)
		{
			int result = checkVisibleParam(horse, (int)markVisibles[i]); 
			if (result != -1)
			{
            
				return result;
			}
		}

		return 10;
		
	}
	
	/// <summary>
	/// Returns param when its condition holds for this race and horse, otherwise -1; code 10 always
	/// matches. Codes 1 and 2, 3 and 9, and 5 and 6 test opposite conditions.
	/// </summary>
	public int checkVisibleParam(OneRaceHorseData horse, int param)
	{
		switch (param)
		{
		case 0://砂が表示条件になる
			if(raceData.ground == 1 || raceData.ground == 2)
			{
				return 0;
			}
			break;
		case 7://芝が表示条件になる
			if(raceData.ground == 0 || raceData.ground == 2)
			{
				return 7;
			}
			break;
		
		case 1://距離適性いい時
			// The good range runs from goodDistance[good_distance] to that value plus twice
			// horse.distance: with 1600 and 200, races from 1600 to 2000 match.
			if (RaceUtility.goodDistance[horse.good_distance] <= raceData.distance
			    && raceData.distance <= RaceUtility.goodDistance[horse.good_distance] + horse.distance * 2)
			{
				return 1;
			}
			break;
		
		case 2://距離適性わるい時
			if (!(RaceUtility.goodDistance[horse.good_distance] <= raceData.distance
			    && raceData.distance <= RaceUtility.goodDistance[horse.good_distance] + horse.distance * 2))
			{
				return 2;
			}
			break;

		case 8://小回りコース
			if (raceData.racetrack_id == 0 ||
			    raceData.racetrack_id == 1 ||
			    raceData.racetrack_id == 2 ||
			    raceData.racetrack_id == 9 || 
			    raceData.racetrack_id == 13 ||
			    raceData.racetrack_id == 16 ||
			    raceData.racetrack_id == 17 ||
			    raceData.racetrack_id == 19 ||
			    raceData.racetrack_id == 20 ||
			    raceData.racetrack_id == 22 ||
			    raceData.racetrack_id == 23 ||
			    raceData.racetrack_id == 25)
			{
				return 8;
			}
			break;
		case 6://右回り
			if (!(raceData.racetrack_id == 4 ||
			    raceData.racetrack_id == 3 ||
			    raceData.racetrack_id == 6 ||
			    raceData.racetrack_id == 18 ||
			    raceData.racetrack_id == 13 ||
			    raceData.racetrack_id == 16 ||
			    raceData.racetrack_id == 17 ||
			    raceData.racetrack_id == 19 ||
			    raceData.racetrack_id == 20 ||
			    raceData.racetrack_id == 21 ||
			    raceData.racetrack_id == 23 ||
			    raceData.racetrack_id == 24 ||
			    raceData.racetrack_id == 26))
			{
				return 6;
			}
			break;
		case 5://左回り
			// This exception returns -1 for code 5, even though track 3 is in the left-turn list.
			if (raceData.distance == 1000 && raceData.racetrack_id == 3)
			{
				// 札幌1000mは左回り右回りどっちも
			}
			else if (raceData.racetrack_id == 4 ||
			    raceData.racetrack_id == 3 ||
			    raceData.racetrack_id == 6 ||
			    raceData.racetrack_id == 18 ||
			    raceData.racetrack_id == 13 ||
			    raceData.racetrack_id == 16 ||
			    raceData.racetrack_id == 17 ||
			    raceData.racetrack_id == 19 ||
			    raceData.racetrack_id == 20 ||
			    raceData.racetrack_id == 21 ||
			    raceData.racetrack_id == 23 ||
			    raceData.racetrack_id == 24 ||
			    raceData.racetrack_id == 26)
			{
				return 5;
			}
			break;
		
		case 3://走行状態いい
			if((raceData.ground == 1 && raceData.dirt_condition != 0)
				|| (raceData.ground == 0 && raceData.grass_condition != 0)
				|| (raceData.ground == 2 && raceData.aw_condition != 0))
			{
				return 3;
			}
			break;
		
		case 9://走行状態わるい
			if((raceData.ground == 1 && raceData.dirt_condition == 0)
				||(raceData.ground == 0 && raceData.grass_condition == 0)
				||(raceData.ground == 2 && raceData.aw_condition == 0))
			{
				return 9;
			}
			break;
		
		case 4://坂
			if(raceData.racetrack_id == 2
			    || raceData.racetrack_id == 4
			    || raceData.racetrack_id == 5
			    || raceData.racetrack_id == 8
				|| raceData.racetrack_id == 6
				|| raceData.racetrack_id == 18
				|| raceData.racetrack_id == 19
				|| raceData.racetrack_id == 13
				|| raceData.racetrack_id == 16
			    || raceData.racetrack_id == 17
			    || raceData.racetrack_id == 20
			    || raceData.racetrack_id == 22
			    || raceData.racetrack_id == 23
			    || raceData.racetrack_id == 25)
			{
				return 4;
			}
			break;

		case 10:
			return 10;
		}
		return -1;
	}
	
	/// <summary>
	/// Counts running styles over HORSE_AMOUNT horses, so every style must be 0..3. The most common
	/// style wins, and a tie replaces the current pick when MyRand.rand(2) returns 0: counts
	/// [3,6,6,3] pick style 1 and then may switch to 2. The pace is the first index 0..4 whose
	/// paceRateStyle threshold exceeds rand(100); if none does, racePace keeps its old value.
	/// </summary>
	public void getRacePace()
	{
		int[] paceArray = new int[4];		//意味：ある自在付き分布の要素
		int i;
		for (i = 0; i < RaceUtility.HORSE_AMOUNT; i++)
		{
			OneRaceHorseData horseData = (OneRaceHorseData)this.horseDataList[i];

			paceArray[horseData.running_style]++;

		}
		
		int iRate = 0;
		int paceStyle = 0; // 0:逃げ 1:先行 2:差し 3:追込
		
		int temp = 0;
		for (int key = 0; key < paceArray.Length; key++)
		{
			if (temp < paceArray[key])
			{
				temp = paceArray[key];
				paceStyle = iRate;
				
			}else if (temp == paceArray[key] && MyRand.getInstance().rand(2) == 0)
			{
				temp = paceArray[key];
				paceStyle = iRate;
			}
			iRate++;
			
		}
		

		int rand = MyRand.getInstance().rand(100);//意味：「ハイ」か「スロー」を判定するための乱数
		
		for (i = 0; i < 5; i++)
		{
			if (RaceUtility.paceRateStyle[paceStyle, i] > rand)
			{
				this.raceData.racePace = i;
				break;
			}
		}
	}
}
