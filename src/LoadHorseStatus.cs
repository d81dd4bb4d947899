/*
 * Loads a horse-data text asset from Resources, where each line holds one attribute and each
 * comma-separated column after the first holds one horse. It splits these lines into one string
 * array per attribute. getStatusXml calls setHorseData itself, so the asset is reloaded and every
 * array is replaced on each call. It then builds one horseStatus element per horse from columns 1
 * to HORSE_AMOUNT. The same track values are copied into every horse's element.
 */
using UnityEngine;

public class LoadHorseStatus
{
    TextAsset tAsset;
    /// <summary>
    /// Lines of the asset text, split on '\n' only, so with CRLF line endings the last cell of each
    /// row keeps a trailing '\r'.
    /// </summary>
    string[] allHorseCSV;
    /// <summary>
    /// Each array below is one CSV row split on commas. getStatusXml never reads index 0 of any of
    /// them, and index i (from 1 upward) holds horse i.
    /// </summary>
    string[] horseName;
    string[] number;
    string[] speed;
    string[] accelerate;
    string[] stamina;
    string[] distance;
    string[] temperament;
    string[] spirit;
    string[] gate;
    string[] fr;
    string[] stalker;
    string[] sotp;
    string[] offer;
    string[] bestWeight;
    string[] goodDistance;
    string[] dirt;
    string[] badTrack;
    string[] smallTurningCircle;
    string[] clockwise;
    string[] antiClockwise;
    string[] slope;
    string[] nowWeight;
    string[] condition;
    string[] tired;
    string[] bearWeight;
    string[] runningStyle;
    /// <summary>
    /// For the track rows below, getStatusXml reads only index 1.
    /// </summary>
    string[] trackCondition;
    string[] trackDirt;
    string[] trackSmallTurning;
    string[] trackDirection;
    string[] trackSlope;
    
    public void setHorseData() //CSVデータを読み込む
    {
        // The "as" cast yields null if the asset is missing or is not a TextAsset, and the .text
        // access on the next line then throws NullReferenceException.
        this.tAsset = Resources.Load("debug/horse_data") as TextAsset; //CSVファイルを読み込み
        this.allHorseCSV = this.tAsset.text.Split('\n'); //行ごとに分割
        
        // Row order is fixed: the row at index n always fills the n-th field in this sequence, so
        // inserting a line in the file shifts every later attribute.
        string value = this.allHorseCSV[0];
        this.horseName = value.Split(',');
        value = this.allHorseCSV[1];
        this.number = value.Split(',');
        value = this.allHorseCSV[2];
        this.speed = value.Split(',');
        value = this.allHorseCSV[3];
        this.accelerate = value.Split(',');
        value = this.allHorseCSV[4];
        this.stamina = value.Split(',');
        value = this.allHorseCSV[5];
        this.distance = value.Split(',');
        value = this.allHorseCSV[6];
        this.temperament = value.Split(',');
        value = this.allHorseCSV[7];
        this.spirit = value.Split(',');
        value = this.allHorseCSV[8];
        this.gate = value.Split(',');
        value = this.allHorseCSV[9];
        this.fr = value.Split(',');
        value = this.allHorseCSV[10];
        this.stalker = value.Split(',');
        value = this.allHorseCSV[11];
        this.sotp = value.Split(',');
        value = this.allHorseCSV[12];
        this.offer = value.Split(',');
        value = this.allHorseCSV[13];
        this.bestWeight = value.Split(',');
        value = this.allHorseCSV[14];
        this.goodDistance = value.Split(',');
        value = this.allHorseCSV[15];
        this.dirt = value.Split(',');
        value = this.allHorseCSV[16];
        this.badTrack = value.Split(',');
        value = this.allHorseCSV[17];
        this.smallTurningCircle = value.Split(',');
        value = this.allHorseCSV[18];
        this.clockwise = value.Split(',');
        value = this.allHorseCSV[19];
        this.antiClockwise = value.Split(',');
        value = this.allHorseCSV[20];
        this.slope = value.Split(',');
        value = this.allHorseCSV[21];
        this.nowWeight = value.Split(',');
        value = this.allHorseCSV[22];
        this.condition = value.Split(',');
        value = this.allHorseCSV[23];
        this.tired = value.Split(',');
        value = this.allHorseCSV[24];
        this.bearWeight = value.Split(',');
        value = this.allHorseCSV[25];
        this.runningStyle = value.Split(',');
        value = this.allHorseCSV[26];
        this.trackCondition = value.Split(',');
        value = this.allHorseCSV[27];
        this.trackDirt = value.Split(',');
        value = this.allHorseCSV[28];
        this.trackSmallTurning = value.Split(',');
        value = this.allHorseCSV[29];
        this.trackDirection = value.Split(',');
        value = this.allHorseCSV[30];
        this.trackSlope = value.Split(',');
        // Reading index 31 requires the file to have at least 32 lines, or
        // IndexOutOfRangeException is thrown. An empty line after a final newline counts toward
        // the 32.
        value = this.allHorseCSV[31];
    }
    
    public string getStatusXml() //現在のデータをxmlにして出力する
    {
        // The data is reloaded on every call, so changes to the asset show up in the next call's
        // output.
        setHorseData();
        string horseXml = "<root>";
        
        // Covers columns 1 through HORSE_AMOUNT inclusive. For example, with HORSE_AMOUNT of 3 it
        // reads cells 1, 2 and 3, so every horse row needs at least HORSE_AMOUNT + 1 cells. With
        // HORSE_AMOUNT of 0 the result is just "<root></root>".
        for (int i = 1; i < RaceUtility.HORSE_AMOUNT + 1; i++) {
            horseXml += "<horseStatus>";
            
            //各馬の能力値を設定
            horseXml = horseXml + "<horseName>" + this.horseName[i] + "</horseName>"; //競走馬の名前
            // Cell text is placed between the tags exactly as it appears in the file, including
            // any spaces or '\r'.
            horseXml = horseXml + "<number>" + this.number[i] + "</number>"; //馬番
            horseXml = horseXml + "<speed>" + this.speed[i] + "</speed>"; //スピード
            horseXml = horseXml + "<accelerate>" + this.accelerate[i] + "</accelerate>"; //加速
            horseXml = horseXml + "<stamina>" + this.stamina[i] + "</stamina>"; //スタミナ
            horseXml = horseXml + "<distance>" + this.distance[i] + "</distance>"; //距離
            horseXml = horseXml + "<temperament>" + this.temperament[i] + "</temperament>"; //気性
            horseXml = horseXml + "<spirit>" + this.spirit[i] + "</spirit>"; //闘志
            horseXml = horseXml + "<gate>" + this.gate[i] + "</gate>"; //発馬
            horseXml = horseXml + "<fr>" + this.fr[i] + "</fr>"; //落ち着き度
            horseXml = horseXml + "<stalker>" + this.stalker[i] + "</stalker>"; //追い込み度
            horseXml = horseXml + "<sotp>" + this.sotp[i] + "</sotp>"; //先行度
            horseXml = horseXml + "<offer>" + this.offer[i] + "</offer>"; //差し度
            horseXml = horseXml + "<bestWeight>" + this.bestWeight[i] + "</bestWeight>"; //適性体重
            horseXml = horseXml + "<goodDistance>" + this.goodDistance[i] + "</goodDistance>"; //得意距離
            horseXml = horseXml + "<dirt>" + this.dirt[i] + "</dirt>"; //ダート適性
            horseXml = horseXml + "<badTrack>" + this.badTrack[i] + "</badTrack>"; //荒れた馬場適性
            horseXml = horseXml + "<smallTurningCircle>" + this.smallTurningCircle[i] + "</smallTurningCircle>"; // 小回り適性
            horseXml = horseXml + "<clockwise>" + this.clockwise[i] + "</clockwise>"; //右回り適性
            horseXml = horseXml + "<antiClockwise>" + this.antiClockwise[i] + "</antiClockwise>"; //左回り適性
            horseXml = horseXml + "<slope>" + this.slope[i] + "</slope>"; //急坂適性
            horseXml = horseXml + "<nowWeight>" + this.nowWeight[i] + "</nowWeight>"; //現在の体重
            horseXml = horseXml + "<condition>" + this.condition[i] + "</condition>"; //馬の調子
            horseXml = horseXml + "<tired>" + this.tired[i] + "</tired>"; //馬の今回の疲労度
            horseXml = horseXml + "<bearWeight>" + this.bearWeight[i] + "</bearWeight>"; //負担重量
            horseXml = horseXml + "<runningStyle>" + this.runningStyle[i] + "</runningStyle>"; //馬の脚質
            
            //現在走っているコースの馬場出力
            horseXml = horseXml + "<trackCondition>" + this.trackCondition[1] + "</trackCondition>"; //馬場の調子
            // These track rows are indexed with 1 rather than i, so every horseStatus repeats the
            // first horse column's track values. Later cells in these rows are never read.
            horseXml = horseXml + "<trackDirt>" + this.trackDirt[1] + "</trackDirt>"; //荒れの具合
            horseXml = horseXml + "<trackSmallTurning>" + this.trackSmallTurning[1] + "</trackSmallTurning>"; //小回り
            horseXml = horseXml + "<trackDirection>" + this.trackDirection[1] + "</trackDirection>"; //右回りか左回りか
            horseXml = horseXml + "<trackSlope>" + this.trackSlope[1] + "</trackSlope>"; //上り坂が急かどうか
            horseXml += "</horseStatus>";
        }
        
        // The closing tag is appended after the loop, so the result always has a single root
        // element.
        horseXml += "</root>";
    	return horseXml;
    }
}
