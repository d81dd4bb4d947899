/*
 * Builds a fixed number of list items from a resource prefab and lays them out in a draggable
 * panel and grid that are found by object name. initScrollView stores the settings and then calls
 * createScrollViewItem and bindScrollViewItem. The first instantiates the items, hides them at
 * zero scale and writes each index into a label. The second parents the items to the grid,
 * positions them by cell size and links them to the panel. ScrollViewItem reports presses back
 * here, and both press paths forward the item to the target layer with SendMessage.
 * releaseScrollViewItem undoes the binding, and enable and disable switch the panel, grid and
 * items together.
 */
using UnityEngine;

/**
 * スクロールビュー
 */
public class ScrollView : MonoBehaviour {
    /// <summary>
    /// ScrollViewItem looks for a child with exactly this name and parses its label text back into
    /// the item's index. The prefab therefore needs a UILabel with this name.
    /// </summary>
    public const string OBJECT_NAME_INDEX = "Label(ScrollViewItemIndex)"; //インデックスを持っているオブジェクト名称

    //スクロールビューの向き
    public const int SCROLLVIEW_DIRECTION_VERTICAL = 0; // 縦スクロールビュー
    public const int SCROLLVIEW_DIRECTION_HORIZONTAL = 1; // 横スクロールビュー

    protected GameObject tagetLayer; //コールバックを受け取るレイヤー
    protected GameObject panelObject; //UIパネル
    protected GameObject gridObject; //UIグリッド
    protected GameObject[] listItems; //UIのアイテムリスト
    protected int scrollViewDirection; //スクロールビューの向き
    protected int scrollViewItemNum; //スクロールビューのアイテム数
    protected bool createdScrollViewItem; //スクロールビュー生成済みフラグ
    protected string callbackMessage = string.Empty; //コールバックを受け取るメッセージ
    protected string scrollViewPanelName = string.Empty; //スクロールビューのパネルオブジェクト名
    protected string scrollViewGridName = string.Empty; //スクロールビューのグリッドオブジェクト名
    protected string scrollViewItemName = string.Empty; //スクロールビューのアイテムオブジェクト名

    public int nId = -1; //スクロールビューを利用するアイテム側でキーにあたる値を保持するためのデータ
    /// <summary>
    /// Set by ScrollViewItem just before the callback is sent, so the receiver can read which item
    /// was pressed. It stays -1 until the first press.
    /// </summary>
    public int nPushIndex_ = -1; //スクロールビューの押したアイテムのインデックス

    /**
     * スクロールビューの初期化
     */
    public virtual void initScrollView(GameObject goTargetLayer, string strCallbackMessage, int nScrollViewDirection, int nScrollViewItemNum, string strScrollViewItemPath, string strScrollViewItemName, string strScrollViewPanelName, string strScrollViewGridName) {
        // Makes initialisation run once, and later calls keep the first settings and items.
        // Nothing in this class clears the flag, not even destroyScrollViewItem.
        if (createdScrollViewItem) {
            return;
        }

        //設定を取得する
        tagetLayer = goTargetLayer;
        callbackMessage = strCallbackMessage;
        scrollViewDirection = nScrollViewDirection;
        scrollViewItemNum = nScrollViewItemNum;
        // The array length is fixed here. Every later loop runs up to scrollViewItemNum, so the
        // count must not change after init.
        listItems = new GameObject[scrollViewItemNum];
        scrollViewPanelName = strScrollViewPanelName;
        scrollViewGridName = strScrollViewGridName;
        // Resources path of the prefab; for example, path "prefabs/list" and name "Item" give
        // "prefabs/list/Item".
        scrollViewItemName = strScrollViewItemPath + "/" + strScrollViewItemName;

        //パネルとグリッドを見つける
        panelObject = GameObject.Find(scrollViewPanelName);
        // Either can be null if no object has that name. bindScrollViewItem then does nothing, and
        // the items stay unparented at zero scale.
        gridObject = GameObject.Find(scrollViewGridName);

        //スクロールビューのアイテムの作成と結合を行う
        createScrollViewItem();
        bindScrollViewItem();

        //スクロールビューの生成済みフラグを設定する
        createdScrollViewItem = true;
    }

    /**
     * スクロールビューのアイテム生成
     */
    public virtual void createScrollViewItem() {
        for (int i = 0; i < scrollViewItemNum; i++) {
            GameObject item = Instantiate(Resources.Load(scrollViewItemName)) as GameObject;
            // Zero scale keeps the new item invisible until bindScrollViewItem gives it normal
            // size.
            item.transform.localScale = new Vector3(0, 0, 0);
            item.transform.localPosition = new Vector3(0, 0, 0);
            listItems[i] = item;

            //スクロールビューアイテム側の親情報にこのクラスのインスタンスを渡す
            ScrollViewItem script = item.GetComponent<ScrollViewItem>();
            // Items without a ScrollViewItem component are still created, but they cannot report
            // presses.
            if (script) {
                script.parent = this;
            }

            //index情報にを設定する
            setTextOnScrollViewItem(i, OBJECT_NAME_INDEX, i.ToString());
        }
    }

    /**
     *　スクロールビューのアイテム結合
     */
    public virtual void bindScrollViewItem() {
        if (panelObject && gridObject) {
            UIDraggablePanel panel = panelObject.GetComponent<UIDraggablePanel>();
            UIGrid grid = gridObject.GetComponent<UIGrid>();

            // If either component is missing, nothing is bound and the items stay hidden.
            if (panel && grid) {
                for (int i = 0; i < scrollViewItemNum; i++) {
                    //親を設定する
                    listItems[i].transform.parent = gridObject.transform;

                    //通常サイズを設定する
                    listItems[i].transform.localScale = new Vector3(1, 1, 1);

                    //位置情報を指定する
                    if (scrollViewDirection == SCROLLVIEW_DIRECTION_VERTICAL) {
                        // Each row sits one cellHeight below the previous one, so with cellHeight
                        // 100, item 2 is at y = -200. Every item gets z = -1. A direction value
                        // other than the two constants leaves the item at the origin set during
                        // creation.
                        listItems[i].transform.localPosition = new Vector3(0, -(grid.cellHeight * i), -1);
                    }
                    else if (scrollViewDirection == SCROLLVIEW_DIRECTION_HORIZONTAL) {
                        // Columns are laid out toward positive x, one cellWidth per item.
                        listItems[i].transform.localPosition = new Vector3(grid.cellWidth * i, 0, -1);
                    }

                    //親のパネルを指定する
                    UIDragPanelContents contents = listItems[i].GetComponent<UIDragPanelContents>();
                    // Expects every item prefab to carry a UIDragPanelContents. Linking it to the
                    // panel lets dragging an item move the list.
                    contents.draggablePanel = panelObject.GetComponent<UIDraggablePanel>();
                }

                //スクロールを初期位置へ戻す
                panel.ResetPosition();
            }
        }
    }

    /**
     * スクロールビューのアイテム開放
     */
    public virtual void releaseScrollViewItem() {
        // Undoes bindScrollViewItem: items return to the scene root, zero scale and the origin.
        // They stay in listItems, so they can be bound again.
        if (panelObject && gridObject) {
            UIDraggablePanel panel = panelObject.GetComponent<UIDraggablePanel>();
            UIGrid grid = gridObject.GetComponent<UIGrid>();

            if (panel && grid) {
                for (int i = 0; i < scrollViewItemNum; i++) {
                    //親の情報を解除する
                    listItems[i].transform.parent = null;

                    //サイズを小さくする
                    listItems[i].transform.localScale = new Vector3(0, 0, 0);

                    //位置情報を戻す
                    listItems[i].transform.localPosition = new Vector3(0, 0, 0);

                    //親のパネルの情報を解除
                    UIDragPanelContents contents = listItems[i].GetComponent<UIDragPanelContents>();
                    contents.draggablePanel = null;
                }

                //スクロールを初期位置へ戻す
                panel.ResetPosition();
            }
        }
    }

    /**
     * スクロールビューのアイテム破棄
     */
    public virtual void destroyScrollViewItem() {
        // Destroys each created item. The listItems array and the created flag are left as they
        // are.
        foreach (GameObject item in listItems) {
            GameObject.DestroyObject(item);
        }
    }

    /**
     * スクロールビューのアイテムへ指定したテキスト情報を設定する
     */
    public virtual void setTextOnScrollViewItem(int nIndex, string strObjectName, string strText) {
        // Scans the item and its descendants for the first object with the given name. Only that
        // first match is considered.
        Transform[] transforms = listItems[nIndex].transform.GetComponentsInChildren<Transform>();
        foreach (Transform transform in transforms) {
            if (transform.gameObject.name.Equals(strObjectName)) {
                UILabel label = transform.gameObject.GetComponent<UILabel>();

                if (label) {
                    label.text = strText;
                }
                // Stops at the first name match even when it has no UILabel, so a later child with
                // the same name is never tried.
                break;
            }
        }
    }

    /**
     * スクロールビューのアイテムへ指定したスプライト情報を設定する
     */
    public virtual void setSpriteOnScrollViewItem(int nIndex, string strObjectName, string strSpriteName) {
        // Same search as setTextOnScrollViewItem, but sets the sprite name of a UISprite.
        Transform[] transforms = listItems[nIndex].transform.GetComponentsInChildren<Transform>();
        foreach (Transform transform in transforms) {
            if (transform.gameObject.name.Equals(strObjectName)) {
                UISprite sprite = transform.gameObject.GetComponent<UISprite>();

                if (sprite) {
                    sprite.spriteName = strSpriteName;
                }
                break;
            }
        }
    }

    /**
     * スクロールビューのアイテムボタンが押されたとき
     */
    public virtual void pushButtonOnScrollViewItem(GameObject goItemParent) {
        if (tagetLayer) {
            // Both press paths send the same callbackMessage with the pressed item's root object.
            // The receiver therefore uses nPushIndex_, not the message name, to tell which item it
            // is.
            tagetLayer.SendMessage(callbackMessage, goItemParent);
        }
    }

    /**
     * スクロールビューのアイテムが押されたとき
     */
    public virtual void pushItemOnScrollViewItem(GameObject goItemParent) {
        if (tagetLayer) {
            tagetLayer.SendMessage(callbackMessage, goItemParent);
        }
    }

    /**
     * 機能させる
     */
    public virtual void enable() {
        // The panel and grid are switched on both as components and as game objects. Missing ones
        // are skipped.
        if (panelObject) {
            UIPanel panel = panelObject.GetComponent<UIPanel>();
            if (panel) {
                panel.enabled = true;
            }
            panelObject.SetActive(true);
        }

        if (gridObject) {
            UIGrid grid = gridObject.GetComponent<UIGrid>();
            if (grid) {
                grid.enabled = true;
            }
            gridObject.SetActive(true);
        }

        // listItems is only created by initScrollView, so this needs init to have run.
        foreach (GameObject item in listItems) {
            item.SetActive(true);
        }
    }

    /**
     * 機能させない
     */
    public virtual void disable() {
        // Mirror of enable, switching the same objects off.
        if (panelObject) {
            UIPanel panel = panelObject.GetComponent<UIPanel>();
            if (panel) {
                panel.enabled = false;
            }
            panelObject.SetActive(false);
        }

        if (gridObject) {
            UIGrid grid = gridObject.GetComponent<UIGrid>();
            if (grid) {
                grid.enabled = false;
            }
            gridObject.SetActive(false);
        }

        foreach (GameObject item in listItems) {
            item.SetActive(false);
        }
    }
}
