using UnityEngine;

/// <summary>
/// Has no behaviour of its own beyond HorseBase.
/// </summary>
public class HorseTraining : HorseBase
{
	public HorseTraining()
    {
	}
	
	// Use this for initialization
	void Start()
    {
		
	}
	
	// Update is called once per frame
	void Update()
    {
        
	}
}
