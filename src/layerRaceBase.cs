using UnityEngine;


/// <summary>
/// Base class for race phase layers; it holds the shared LayerRaceMain reference.
/// </summary>
public class LayerRaceBase : LayerBase {
	private LayerRaceMain _layerRaceMain;
	private bool _phaseInitFlg;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public LayerRaceMain layerRaceMain 
	{
		get{return _layerRaceMain;}
		set{_layerRaceMain = value;}
	}

	protected bool phaseInitFlg 
	{
		get{return _phaseInitFlg;}
		set{_phaseInitFlg = value;}
	}
}
