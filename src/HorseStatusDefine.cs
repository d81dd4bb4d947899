/*
 * Holds stat threshold tables and helpers that turn a raw stat into a rare ID, a progress value
 * within its rank band, a capacity percentage or a rounded distance. Each *_RANK table lists
 * twelve ascending lower bounds starting at 0. An index found in a table maps to the rare ID at
 * the same index of RARE_ARRAY, so a table passed to getRareId may hold at most twelve entries.
 * getRareSpeedArray supplies SPEED_RANK in the int[] form these helpers take.
 */
using UnityEngine;
using System;
using System.Collections.ObjectModel;

public static class HorseStatusDefine
{
	public static readonly ReadOnlyCollection<int> CAPACITY_RANK = Array.AsReadOnly( new int[] {
		0,
		301,
		351,
		401,
		451,
		501,
		551,
		601,
		625,
		650,
		675,
		700,
	});
	
	public static readonly ReadOnlyCollection<int> CLASS_RANK = Array.AsReadOnly( new int[] {
		0,
		301,
		351,
		401,
		451,
		501,
		551,
		601,
		625,
		650,
		675,
		700,
	});
	
	public static readonly ReadOnlyCollection<int> SPEED_RANK = Array.AsReadOnly( new int[] {
		0,
		205,	
		255,	
		305,	
		355,	
		405,	
		455,	
		505,	
		555,
		605,
		645,
		685,
	});
	
	public static readonly ReadOnlyCollection<int> STAMINA_RANK = Array.AsReadOnly( new int[] {
		0,
		155,
		255,
		305,
		355,
		405,
		505,
		605,
		705,
		805,
		905,
		955,
	});
	
	public static readonly ReadOnlyCollection<int> ACCELERATE_RANK = Array.AsReadOnly( new int[] {
		0,
		75,
		155,
		235,
		325,
		405,
		505,
		605,
		705,
		805,
		905,
		955,
	});
	
	public static readonly ReadOnlyCollection<int> SPIRIT_RANK = Array.AsReadOnly( new int[] {
		0,
		75,
		155,
		235,
		325,
		405,
		505,
		605,
		705,
		805,
		905,
		945,
	});
	
	public static readonly ReadOnlyCollection<int> TEMPERAMENT_RANK = Array.AsReadOnly( new int[] {
		0,
		75,
		155,
		235,
		325,
		405,
		505,
		605,
		705,
		805,
		905,
		945,
	});
	
	public static readonly ReadOnlyCollection<int> GATE_RANK = Array.AsReadOnly( new int[] {
		0,
		75,
		155,
		235,
		325,
		405,
		505,
		605,
		705,
		805,
		905,
		945,
	});
	
	public static readonly ReadOnlyCollection<int> RARE_ARRAY = Array.AsReadOnly( new int[] {
		10,
		11,
		20,
		21,
		30,
		31,
		40,
		41,
		42,
		50,
		51,
		52,
	});
	
	
	/// <summary>
	/// The loop scans from the highest threshold down and returns the rare ID of the first one the
	/// stat reaches. With SPEED_RANK, a stat of 300 first reaches 255 at index 2 and returns 20,
	/// and a stat below rank[0] falls back to RARE_ARRAY[0].
	/// </summary>
	public static int getRareId( int[] rank, int nowStatus )
	{
		for( int i = rank.Length - 1; i >= 0; --i ) {
			if( nowStatus >= rank[i] ) {
				
				return RARE_ARRAY[i];
			}
		}
		
		return RARE_ARRAY[0];
	}

	
	/// <summary>
	/// The integer part of the result counts thresholds crossed between nowStatus and
	/// predictionStatus, and the fraction is the prediction's progress within its band. With
	/// SPEED_RANK, now 300 and prediction 360 cross at index 4 (355); the inner scan finds 255 at
	/// index 2, so value is 2, and the band 355–405 adds 5/50 = 0.1, giving 2.1. Without a
	/// prediction, 300 gives 45/50 = 0.9.
	/// </summary>
	public static float getRarePercent( int[] rank, int maxStatus, int nowStatus, int predictionStatus = -1 )
	{
		int minParam = 0;
		int maxParam = 0;
		float value = 0;
		
		if( predictionStatus == -1 ) {
			predictionStatus = nowStatus;
		}
		
		for( int i = rank.Length - 1; i >= 0; --i ) {
			if( nowStatus < rank[i] && predictionStatus >= rank[i] ) {
				value = 1;
				
				for( int j = i; j >= 0; --j ) {
					if( nowStatus >= rank[j] ) {
						value = i - j;
						break;
					}
				}
			}
			
			if( predictionStatus >= rank[i] ) {
				minParam = rank[i];
				
				if( i != rank.Length - 1 ) {
					maxParam = rank[i + 1];
				} else {
					maxParam = maxStatus;
				}
				
				break;
			}
		}
		
		return getStatusPercent( predictionStatus, minParam, maxParam, maxStatus) + value;
	}
	
	
	/// <summary>
	/// This maps rare IDs 41, 42, 50, 51 and 52 to 110 through 150 in steps of ten, and every other
	/// ID to 100.
	/// </summary>
	public static int getRankCapacityPercent( int rankCapacity )
	{
		if( rankCapacity == 41 ) {
			return 110;
		} else if( rankCapacity == 42 ) {
			return 120;
		} else if( rankCapacity == 50 ) {
			return 130;
		} else if( rankCapacity == 51 ) {
			return 140;
		} else if( rankCapacity == 52 ) {
			return 150;
		}
		
		return 100;
	}
	
	
	/// <summary>
	/// For example, distance 175 with minDistance 1000 gives 1550. Unless intactFlag is set, that
	/// drops to 1500 and then, since 15 is odd, to 1400, so non-negative sums end as multiples of
	/// 200.
	/// </summary>
	public static int getDistance( int distance, int minDistance, bool intactFlag = false )
	{
		int tmpDistance = minDistance + distance * 2 + 200;
		
		if( intactFlag ) {
			return tmpDistance;
		}
		
		float workDistance = Mathf.Floor( tmpDistance / 100 ) * 100;
		
		if( workDistance / 100 % 2 != 0 ) {
			workDistance -= 100;
		}
		
		return (int) workDistance;
	}
	
	
	/// <summary>
	/// Returns the share of the band from minParam to maxParam that nowParam has reached, cut down
	/// to three decimals. A stat equal to maxStatus in the top band reports 0.99 instead of 1.
	/// </summary>
	public static float getStatusPercent( int nowParam, int minParam, int maxParam, int maxStatus )
	{
		float workBase = (float) ( nowParam - minParam );
		float workMax = (float) ( maxParam - minParam );
		
		float workParam = workBase / workMax;
		float workValue = Mathf.Floor( workParam * 1000 )  * 0.001f;
		
		if( nowParam == maxStatus && maxParam == maxStatus ) {
			workValue = 0.99f;
		}
		
		return workValue;
	}
	
	
	/// <summary>
	/// SPEED_RANK is copied into a new array because the helpers take int[], and changing the copy
	/// leaves the table untouched.
	/// </summary>
	public static int[] getRareSpeedArray()
	{
		int[] array = new int[SPEED_RANK.Count];
		SPEED_RANK.CopyTo( array, 0 );
		return array;
	}
}
