/*
 * Loads a comma-separated commentary table from Resources into three levels of nested lists and
 * returns its text by index. Column 0 opens a state, column 1 opens an if-block inside it, column
 * 2 opens a rand-block inside that, and column 3 holds one line of text. A row with those columns
 * empty continues the current block. readFile must run first; until it has, getString returns a
 * single empty string and getRandBlockCount returns 0.
 */
using UnityEngine;
using System.Collections;

// バトル会話ファイルの読み込みクラス

public class RaceCommentaryString
{
    private ArrayList stringData = new ArrayList();

    // コンストラクタ
    public RaceCommentaryString(){}

	/// <summary>
	/// ファイルを読み込んでstringDataに定義を格納していきます
	/// </summary>
	/// <param name="fileName">ファイル名</param>
    public void readFile(string fileName)
    {
        TextAsset csvFile = Resources.Load(fileName) as TextAsset; // Resourcesフォルダからの読み込み  
        // Turns CRLF into LF so that splitting on '\n' leaves no carriage return at the end of the
        // last column.
        string replaceNewline	= System.Text.RegularExpressions.Regex.Replace( csvFile.text, "\\r\\n", "\n");
        string[] lines			= replaceNewline.Split('\n'); // 行ごとのリスト
        
        int ln = 1; // 0は無視
        string[] blocks	= null;
        for (int state = 0; state < 16; state++)
        {
            blocks = lines[ln].Split(',');
            if (blocks[0].CompareTo(string.Empty) == 0) {
                break;
            }
            ArrayList randData = new ArrayList(); 
            stringData.Add(randData);
            
            for (int ifBlock = 0; ifBlock < 256; ifBlock++)
            {
                if (blocks[1].CompareTo(string.Empty) != 0) {
                    ArrayList retString = new ArrayList();
                    randData.Add(retString);
                    
                    for (int randBlock = 0; randBlock < 256; randBlock++)
                    {
                        if (blocks[2].CompareTo(string.Empty) != 0) {
                            ArrayList randString = new ArrayList();
                            retString.Add(randString);

                            for (int line = 0; line < 256; line++)
                            {
                                randString.Add(blocks[3]);
                                // Looks one row ahead. Past the end of the file the array is
                                // empty, which has fewer than three columns and so ends every
                                // loop.
                                blocks = (ln + 1 < lines.Length) ? lines[ln+1].Split(',') : new string[0];
                                // A following row with text in column 2 opens a new rand-block, so
                                // this block ends here. ln is left on the current row for the
                                // outer ++ln to advance.
                                if( (3 < blocks.Length) && (blocks[2].CompareTo(string.Empty) != 0) ) {
                                    break;
                                }
                                if (blocks.Length < 3) {
                                    // Setting every counter past its bound makes each enclosing
                                    // loop exit when control reaches its condition, which ends the
                                    // whole read.
                                    line = 9999;
                                    randBlock = 9999;
                                    ifBlock = 9999;
                                    state = 9999;
                                }
                                ++ln;
                            }
                            // Each outer level repeats the look-ahead test one column further
                            // left, and breaking skips that level's ++ln. For example, rows
                            // "a,b,c,t1", ",,,t2" and ",,c2,t3" put t1 and t2 in rand-block 0 and
                            // t3 in rand-block 1 of if-block 0.
                            if( (3 < blocks.Length) && (blocks[1].CompareTo(string.Empty) != 0)) {
                                break;
                            }
                        }
                        ++ln;
                    }
                    if( (3 < blocks.Length) && (blocks[0].CompareTo(string.Empty) != 0)) {
                        break;
                    }
                }
                ++ln;
            }
            ++ln;
        }
    }

	// stateを条件で引っ掛けて、ifブロックとrandブロックを選択し、そのランダムブロックをリストで返す
    public ArrayList getString(int state, int ifBlock, int randBlock)
    {
        // The block's strings go into a new list, so changing the result does not alter
        // stringData.
        ArrayList retList = new ArrayList();

        if(state < stringData.Count)
        {
            ArrayList tmpCond = (ArrayList)stringData[state];
            if(ifBlock < tmpCond.Count)
            {
                ArrayList setString = (ArrayList)tmpCond[ifBlock];
                if (randBlock < setString.Count)
                {
                    ArrayList tmpString = (ArrayList)setString[randBlock];
                    
                    for( int i = 0 ; i < tmpString.Count ; i++ ) {
                        retList.Add((string)tmpString[i]);
                    }
                }
            }
        }

        if (retList.Count == 0)
        {
            retList.Add(string.Empty);
            UtilityFunction.errorLog("RaceCommentaryString getString index over");
        }

        return retList;
    }

	// 引数で指定した条件に合うランダムブロックの総数を返す
    public int getRandBlockCount(int state, int ifBlock)
    {
        int ret = 0;
        if(state < stringData.Count)
        {
            ArrayList tmpCond = (ArrayList)stringData[state];
            if(ifBlock < tmpCond.Count)
            {
                ArrayList setString = (ArrayList)tmpCond[ifBlock];
                ret = setString.Count;
            }
        }
        return ret;
    }
}
