using UnityEngine;

/// <summary>
/// Base class for online race phase layers. It holds the main controller reference that changePhase
/// sets right after the push.
/// </summary>
public class LayerOnlineRaceSceneBase : LayerBase 
{
	private LayerOnlineRaceMain			_layerOnlineRaceMain;
	
	private bool						_phaseInitFlg;		// フェーズ開始時の初期化済みフラグ
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public LayerOnlineRaceMain layerOnlineRaceMain
	{
		get { return _layerOnlineRaceMain; }
		set { _layerOnlineRaceMain = value; }
	}
	
	protected bool phaseInitFlg
	{
		get { return _phaseInitFlg; }
		set { _phaseInitFlg = value; }
	}
}
