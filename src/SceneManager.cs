/*
 * Keeps a stack of scene prefabs loaded from Resources and runs requested scene changes as a step
 * machine driven by Update. The changeScene methods only queue a SceneChangeData. Update takes one
 * request when no change is running, copies it into the nextScene fields, then fades out, swaps
 * scenes by mode, fades in and finishes. A counted "now loading" layer and a connection layer are
 * created when first needed. Unloading of unused assets is delayed a couple of frames after a
 * scene is removed or hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneManager : MonoBehaviour {
    /// <summary>
    /// One queued change request. Update copies each member into the field of the same name.
    /// </summary>
    private class SceneChangeData
    {
        public string nextSceneName;
        public int nextSceneStep;
        public bool nextSceneFlag;
        public NEXT_SCENE_MODE nextSceneMode;
        public bool nextSceneLodingFlag;
        public bool nextSceneFadeFlag = true;
    }
    
    /// <summary>
    /// Set by Awake for the first component. A later duplicate destroys its own GameObject.
    /// </summary>
    private static SceneManager _Instance;
    private static GameObject _Container;
	/// <summary>
	/// Scene GameObjects; the top one is the current scene. Created only in Awake, which also runs
	/// when the Instance getter adds the component.
	/// </summary>
	private System.Collections.Stack stack;
    /// <summary>
    /// A Stack, so when several requests are queued before one starts, the newest runs first.
    /// </summary>
    private Stack<SceneChangeData> sceneChangeStack = new Stack<SceneChangeData>();

    private GameObject _layerConnection;
    private GameObject _layerNowLoading;
    /// <summary>
    /// Frames the loading layer stays after its count reaches zero. It is set to 3 only when the
    /// layer is created.
    /// </summary>
    private int layerNowLoadingDelayTime = 0;

    private string nextSceneName;
    /// <summary>
    /// 0 starts the change, 1 waits for fade-out, 2 swaps scenes, 3 waits for fade-in, 4 cleans up.
    /// </summary>
    private int nextSceneStep = 0;
    private bool nextSceneFlag = false;
    private NEXT_SCENE_MODE nextSceneMode = NEXT_SCENE_MODE.DISABLE_PUSH;
    private bool nextSceneLodingFlag;
    private bool nextSceneFadeFlag = true;

    enum NEXT_SCENE_MODE
    {
        DISABLE_PUSH,
        POP_PUSH,
        POP_ENABLE
    }
        
    private void Awake() {
        if (_Instance == null) {
			this.stack = new System.Collections.Stack();
			_Instance = this;
			DontDestroyOnLoad( gameObject );
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private int delayTimeUnLoad = 0;
    /// <summary>
    /// delayTimeUnLoad counts down once per frame. A value of 2 unloads assets and runs GC on the
    /// second following Update.
    /// </summary>
    private void Update()
    {
        if (0 < delayTimeUnLoad)
        {
            delayTimeUnLoad--;
            if (0 == delayTimeUnLoad)
            {
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
        }

        // A new request is taken only while step is 0, so a change in progress is never replaced
        // midway.
        if (0 < sceneChangeStack.Count && nextSceneStep == 0)
        {
            SceneChangeData sceneData = sceneChangeStack.Pop();
            if (sceneData != null)
            {
                nextSceneName = sceneData.nextSceneName;
                nextSceneStep = sceneData.nextSceneStep;
                nextSceneFlag = sceneData.nextSceneFlag;
                nextSceneMode = sceneData.nextSceneMode;
                nextSceneLodingFlag = sceneData.nextSceneLodingFlag;
                nextSceneFadeFlag = sceneData.nextSceneFadeFlag;
            }
        }

        if (nextSceneFlag)
        {
            switch (nextSceneStep)
            {
                // fadeCallBack is passed by name and increments the step. When a fade is used, it
                // is what moves step 1 to 2 and step 3 to 4.
                case 0:
                    if(nextSceneFadeFlag)
                    {
                        Fade.outStart(new Color(0.0f, 0.0f, 0.0f, 1.0f), 0.2f, gameObject, "fadeCallBack");
                    }
                    if (nextSceneLodingFlag)
                    {
                        nowLoadingStart();
                    }
                    nextSceneStep++;
                    break;

                // Without a fade nothing calls fadeCallBack, so the step is advanced here on the
                // next frame.
                case 1:
                    if (!nextSceneFadeFlag)
                    {
                        nextSceneStep++;
                    }
                    break;

                case 2:
                    // DISABLE_PUSH hides the current scene and stacks a new one, POP_PUSH replaces
                    // the top scene, and POP_ENABLE removes the top scene and shows the one below.
                    switch (nextSceneMode)
                    {
                        case NEXT_SCENE_MODE.DISABLE_PUSH:
                            disable();
                            push(nextSceneName);
                            break;
                        case NEXT_SCENE_MODE.POP_PUSH:
                            pop();
                            push(nextSceneName);
                            break;
                        case NEXT_SCENE_MODE.POP_ENABLE:
                            pop();
                            enable();
                            break;
                    }
                    if (nextSceneFadeFlag)
                    {
                        Fade.inStart(new Color(0.0f, 0.0f, 0.0f, 0.0f), 0.2f, gameObject, "fadeCallBack");
                    }
                    nextSceneStep++;
                    break;

                case 3:
                    if (!nextSceneFadeFlag)
                    {
                        nextSceneStep++;
                    }
                    break;

                case 4:
                    if (nextSceneLodingFlag)
                    {
                        nowLoadingEnd();
                    }

                    nextSceneStep = 0;
                    nextSceneFlag = false;
                    nextSceneName = "";
                    // Back to the default. The next request overwrites this anyway when it is
                    // copied in.
                    nextSceneLodingFlag = true;
                    break;
            }
        }

        // The layer is destroyed only after its count is at or below zero for more than
        // layerNowLoadingDelayTime frames. With a delay of 3, this happens on the fourth such
        // frame.
        if (null != _layerNowLoading)
        {
            LayerNowLoading layer = _layerNowLoading.GetComponent<LayerNowLoading>();
            if (layer.getCount() <= 0)
            {
                layerNowLoadingDelayTime--;
                if (0 > layerNowLoadingDelayTime)
                {
                    DestroyObject(_layerNowLoading);
                    _layerNowLoading = null;
                }
            }
        }
    }

    private void fadeCallBack()
    {
        nextSceneStep++;
    }

    /// <summary>
    /// Creates a persistent host object on first use and places it under a "Managers" object when
    /// one exists.
    /// </summary>
    public static SceneManager Instance {
        get {
            if (_Instance == null) {
                _Container = new GameObject();
                _Container.name = "singleton SceneManager";
                _Instance = _Container.AddComponent<SceneManager>() as SceneManager;
				GameObject o = GameObject.Find ("Managers");
				if (o != null) {
					_Container.transform.parent = o.transform;
				}
                DontDestroyOnLoad(_Container);
            }
            return _Instance;
        }
        private set {
            _Instance = value;
        }
    }
    
	/// <summary>
	/// Instantiates the prefab at "prefabs/scenes/" + sceneName and stacks it. Returns null if the
	/// result isn't a GameObject.
	/// </summary>
	public GameObject push(string sceneName) {
		string path = "prefabs/scenes/" + sceneName;
        Debug.Log("path: " + path);
		GameObject go = Instantiate(Resources.Load (path)) as GameObject;
		if (go) {
			stack.Push (go);
            return go;
		}
        return null;
	}
	
	/// <summary>
	/// No effect on an empty stack. Otherwise it destroys the top scene and schedules the asset
	/// unload.
	/// </summary>
	public void pop() {
		if (this.stack.Count > 0) {
			GameObject go = stack.Pop() as GameObject;
			if(go){
				DestroyObject (go);
				go = null;
			}
            delayTimeUnLoad = 2;
		}
	}
	/// <summary>
	/// Count is read once before the loop because Pop shrinks the stack. The unload is scheduled
	/// even when nothing was popped.
	/// </summary>
	public void popAll() {
		int count = this.stack.Count;
		for(int i = 0; i < count; i++) {
			GameObject go = stack.Pop() as GameObject;
			if(go){
				DestroyObject (go);
				go = null;
			}
		}
		//TVShopのペットを消す
		GameObject g = GameObject.Find ("paddock");
		if (g != null) {
			Destroy (g.gameObject);
		}
        delayTimeUnLoad = 2;
	}
	/// <summary>
	/// Shows the scene now on top and sends it SceneActivated. POP_ENABLE calls this after pop.
	/// </summary>
	public void enable() {
		if (this.stack.Count > 0) {
			GameObject go = stack.Peek() as GameObject;
			if(go) {
				go.SetActive(true);
				go.SendMessage("SceneActivated");
			}
		}		
	}
	
	public void disable() {
		if (this.stack.Count > 0) {
			GameObject go = stack.Peek() as GameObject;
			if(go) {
				// The scene is told it is interrupted before it is deactivated.
				go.SendMessage("SceneInterrupted");
				go.SetActive(false);
			}
		}
        delayTimeUnLoad = 2;
    }
	
	public GameObject peek() {
		if (this.stack.Count > 0) {
			return this.stack.Peek() as GameObject;
		}
		return null;
	}

    // シーン遷移,ポップしてプッシュ
    public void changeScenePopWithPush(string sceneName, bool lodingFlag = true,  bool fadeFlag = true)
    {
        // The request runs in a later Update; the scene change is not made during this call.
        SceneChangeData data = new SceneChangeData();
        data.nextSceneName = sceneName;
        data.nextSceneStep = 0;
        data.nextSceneFlag = true;
        data.nextSceneMode = NEXT_SCENE_MODE.POP_PUSH;
        data.nextSceneLodingFlag = lodingFlag;
        data.nextSceneFadeFlag = fadeFlag;
        sceneChangeStack.Push(data);
    }
    
    // シーン遷移,プッシュして次のシーンへ
    public void changeSceneDisableWithPush(string sceneName, bool lodingFlag = true, bool fadeFlag = true)
    {
        // Keeps the current scene stacked but inactive, so a later POP_ENABLE can bring it back.
        SceneChangeData data = new SceneChangeData();
        data.nextSceneName = sceneName;
        data.nextSceneStep = 0;
        data.nextSceneFlag = true;
        data.nextSceneMode = NEXT_SCENE_MODE.DISABLE_PUSH;
        data.nextSceneLodingFlag = lodingFlag;
        data.nextSceneFadeFlag = fadeFlag;
        sceneChangeStack.Push(data);
    }
    
    // シーン遷移,ポップして下のを開放(プッシュしない)
    public void changeScenePopWithEnable(bool lodingFlag = true, bool fadeFlag = true)
    {
        SceneChangeData data = new SceneChangeData();
        // POP_ENABLE never reads the name, so it is left empty.
        data.nextSceneName = "";
        data.nextSceneStep = 0;
        data.nextSceneFlag = true;
        data.nextSceneMode = NEXT_SCENE_MODE.POP_ENABLE;
        data.nextSceneLodingFlag = lodingFlag;
        data.nextSceneFadeFlag = fadeFlag;
        sceneChangeStack.Push(data);
    }

    /*
     * シーン共通レイヤー
     */
    // 有るならtrueを返す
    public bool hasLayerConnection()
    {
        if (null == _layerConnection)
        {
            return false;
        }
        return true;
    }
    
    public GameObject getLayerConnection()
    {
        return _layerConnection;
    }

    /// <summary>
    /// Creates the connection layer only once and adds one loading count with it. connectionEnd
    /// removes both, so each pair of calls balances.
    /// </summary>
    public GameObject connectionStart()
    {
        if (!hasLayerConnection())
        {
            string path = "prefabs/layers/layerConnection";
            _layerConnection = Instantiate(Resources.Load(path)) as GameObject;
            nowLoadingStart();
        }
        return _layerConnection;
    }

    public void connectionEnd()
    {
        if (null != _layerConnection)
        {
            DestroyObject(_layerConnection);
            _layerConnection = null;
            nowLoadingEnd();
        }
    }

    /*
     * ロード中画面の制御
     */
    // 有るならtrueを返す
    public bool hasLayerNowLoading()
    {
        if (null == _layerNowLoading)
        {
            return false;
        }
        return true;
    }
    
    public GameObject getLayerNowLoading()
    {
        return _layerNowLoading;
    }

    /// <summary>
    /// Reference counted: every call adds one count, but only the first creates the layer, at z
    /// -849. nowLoadingEnd removes one count.
    /// </summary>
    public void nowLoadingStart()
    {
        if (!hasLayerNowLoading())
        {
            string path = "prefabs/layers/layerNowLoading";
            _layerNowLoading = Instantiate(Resources.Load(path)) as GameObject;
            _layerNowLoading.GetComponent<LayerNowLoading>().setPosZ(-849.0f);
            layerNowLoadingDelayTime = 3;
            
        }
        LayerNowLoading layer = _layerNowLoading.GetComponent<LayerNowLoading>();
        layer.addCount();
    }

    public void nowLoadingEnd()
    {
        if (null != _layerNowLoading)
        {
            LayerNowLoading layer = _layerNowLoading.GetComponent<LayerNowLoading>();
            layer.removeCount();
        }
    }
    
    public void nowLoadingEndForce()
    {
        // Only Update destroys the layer, so while it exists this loop runs all 100 times and
        // removes up to 100 counts in one call.
        for (int i = 0; i < 100; i++)
        {
            if(null != _layerNowLoading)
            {
                nowLoadingEnd();
            }
            else
            {
                break;
            }
        }
    }


}
