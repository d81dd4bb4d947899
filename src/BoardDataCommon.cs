/*
 * Passive data holder with two arrays, two floats and three ints, and no methods of its own.
 */
using UnityEngine;

public class BoardDataCommon
{
    public float[] finishTime;
    public int[] ranking;
    public float time4F;
    public float time3F;
    public int raceNumber;
    public int conditionGrass;
    public int conditionDirt;
}
