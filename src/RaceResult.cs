/*
 * Builds a debug results table. calcResult goes through finishing ranks from 1 to HORSE_AMOUNT,
 * and for each rank it searches rankNum for the horses whose finishRank matches. It formats one
 * tab-separated line of stats for each match and passes the finished text to saveTextFile. The
 * margin column is the gap between this horse's finish time and that of the horse written just
 * before it, turned into a lengths label by getMargin.
 */
using UnityEngine;

public class RaceResult : MonoBehaviour
{
	//result とはレースの結果のことです。
	//ここはデバッグの一部です。普段は使いません。
	public RaceResult() {
	}
	
	public void calcResult(RaceHorse[] horses, int[] rankNum) { //着順と馬のオブジェクトを受け取る
        string resultAllText = string.Empty;
        // -1 marks that no horse has been written yet, so the first line gets the dashed margin.
        int lastRankNum = -1;
        // Speed-like values are multiplied by this before being printed.
        float resultMaxDistance = 108.0f; //実距離が108mのため、あらゆる%の結果を求める時は108を利用すること
        for (int i = 0; i < RaceUtility.HORSE_AMOUNT; i++) {
            // rankNum entries are used as indexes into horses. A rank that no horse has produces
            // no line, and two horses with the same finishRank both get a line.
            for (int j = 0; j < RaceUtility.HORSE_AMOUNT; j++) {
                if(horses[rankNum[j]].finishRank == i + 1) {
                    // Floors the time to hundredths. For example, 95.678 becomes 95.67, which
                    // splits into a minute value of 1 and a second value of 35.67, printed as
                    // "1分35.67秒".
                    float finishTime = (Mathf.Floor(horses[rankNum[j]].finishTime * 100) / 100); //もう少し小数点を使いたいので
                    float minuteTime = Mathf.Floor(finishTime / 60); //分と秒に用いるために計算
                    float secondTime = finishTime - (minuteTime * 60); //同上
                    string marginString = "----------";
                    if(lastRankNum != -1) {
                        // The gap is taken from the unfloored finish times, so it can differ
                        // slightly from the difference between the printed times.
                        marginString = getMargin(horses[rankNum[j]].finishTime - horses[lastRankNum].finishTime);
                    }
                    // Most numeric columns are floored to one decimal with Floor(x * 10) * 0.1 and
                    // printed with F1, so 12.37 becomes "12.3". The 1000m and seconds columns are
                    // divided by 30 before this, and the horse number is shown plus one. PadRight
                    // pads the name to 10 characters using full-width spaces.
                    resultAllText += horses[rankNum[j]].horseName.PadRight(10, '　') + "\t號 " + (horses[rankNum[j]].horseNumber + 1) + "\t名 " + horses[rankNum[j]].finishRank + "\t受歡迎度 " + horses[rankNum[j]].popularityRank + "\t賠率 " + ((Mathf.Floor(horses[rankNum[j]].winOdds * 10)) * 0.1f).ToString("F1") + "\t跑法 " + horses[rankNum[j]].runningStyle + "\t結果 " + minuteTime + "分" + secondTime.ToString("F2") + "秒" + "\t差距 " + marginString + "\t★1000m " + ((Mathf.Floor(horses[rankNum[j]].debugTimePass5F / 30 * 10)) * 0.1f).ToString("F1") + "\t★3F " + ((Mathf.Floor(horses[rankNum[j]].timeAt3F * 10)) * 0.1f).ToString("F1") + "\t★4F " + ((Mathf.Floor(horses[rankNum[j]].timeAt4F * 10)) * 0.1f).ToString("F1") + "\t擅長距離 " + ((Mathf.Floor(RaceUtility.goodDistance[horses[rankNum[j]].debugGoodDistance] * 10)) * 0.1f).ToString("F1") + "\t初期體力 " + ((Mathf.Floor(horses[rankNum[j]].debugStamina * 10)) * 0.1f).ToString("F1") + "\t剩餘體力 " + ((Mathf.Floor(horses[rankNum[j]].debugNowStamina * 10)) * 0.1f).ToString("F1") + "\t哪裡會耗盡體力 " + ((Mathf.Floor(horses[rankNum[j]].debugNoStaminaLength * 10)) * 0.1f).ToString("F1") + "\t衝刺最高速度 " + ((Mathf.Floor(horses[rankNum[j]].debugSpurtMaxSpeed * resultMaxDistance * 10)) * 0.1f).ToString("F1") + "\t衝刺基本距離 " + ((Mathf.Floor(horses[rankNum[j]].debugSpurtLengthBase * 10)) * 0.1f).ToString("F1") + "\t曾經以最高速衝刺的距離 " + ((Mathf.Floor(horses[rankNum[j]].debugSpurtLength * 10)) * 0.1f).ToString("F1") + "\t競爭追加速度 " + ((Mathf.Floor(horses[rankNum[j]].spirit * resultMaxDistance * 10)) * 0.1f).ToString("F1") + "\t曾經競爭的時間(秒) " + ((Mathf.Floor(horses[rankNum[j]].debugSeriaiSecond / 30 * 10)) * 0.1f).ToString("F1") + "\t比賽中最高速度 " + ((Mathf.Floor(horses[rankNum[j]].debugMiddleMaxSpeed * resultMaxDistance * 10)) * 0.1f).ToString("F1") + "\t緊張程度 " + horses[rankNum[j]].excitement + "\t失控次數 " + (horses[rankNum[j]].kakariCount) + "\n";
                    // Records the horse just written, so the next line's margin is measured
                    // against it.
                    lastRankNum = rankNum[j];
                }
            }
        }
        saveTextFile(resultAllText);
	}
    
	public void saveTextFile(string text) {
    }

	//ターゲットの馬の名前の着差を求める
	private string getMargin(float marginTime) { //ここにゴール時間の差を入れると、着差を求めてくれます。
	    // Each threshold is an inclusive upper bound, checked in ascending order, and the first
	    // one that fits wins. For example, a gap of 0.03 gives the head label and a gap of 0.15
	    // gives the half-length label. Zero or negative gaps fall into this first branch.
	    if (marginTime <= 0.02f) { //ハナ
	        return "鼻差____";
	    } else if (marginTime <= 0.04f) { //アタマ
	        return "頭差__";
	    } else if (marginTime <= 0.1f) {
	        return "頸差____";
	    } else if (marginTime <= 0.16f) {
	        return "1/2身位___";
	    } else if (marginTime <= 0.2f) {
	        return "3/4身位___";
	    } else if (marginTime <= 0.22f) {
	        return "1身位_____";
	    } else if (marginTime <= 0.28f) { //クビ＋アタマ
	        return "1　1/4身位";
	    } else if (marginTime <= 0.30f) {
	        return "1　1/2身位";
	    } else if (marginTime <= 0.32f) {
	        return "1　3/4身位";
	    } else if (marginTime <= 0.40f) {
	        return "2身位_____";
	    } else if (marginTime <= 0.50f) {
	        return "2　1/2身位";
	    } else if (marginTime <= 0.60f) {
	        return "3身位_____";
	    } else if (marginTime <= 0.70f) {
	        return "3　1/2身位";
	    } else if (marginTime <= 0.80f) {
	        return "4身位_____";
	    } else if (marginTime <= 0.90f) {
	        return "5身位_____";
	    } else if (marginTime <= 1.10f) {
	        return "6身位_____";
	    } else if (marginTime <= 1.20f) {
	        return "7身位_____";
	    } else if (marginTime <= 1.40f) {
	        return "8身位_____";
	    } else if (marginTime <= 1.50f) {
	        return "9身位_____";
	    } else if (marginTime <= 1.70f) {
	        return "10身位_____";
	    } else if (marginTime > 1.70f) {
	        return "懸殊差______";
	    }
        // Reached only for NaN, because every comparison above is false for NaN.
        return "error";
	}
}
