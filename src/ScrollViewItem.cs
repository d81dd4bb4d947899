/*
 * Sits on each list item so its buttons can report presses to the owning ScrollView, whose parent
 * field is set by createScrollViewItem. Both handlers search under the pressed object's parent for
 * the index label. They store the parsed index in nPushIndex_ and then forward that parent object
 * to the view.
 */
using UnityEngine;

/**
 * スクロールビューのアイテム
 */
public class ScrollViewItem : MonoBehaviour {
    public ScrollView parent;

    /**
     * スクロールビューのボタンチェック
     */
    public void pushButton(GameObject goItem) {
        //指定したスクロールビューのアイテムのインデックスを検索
        Transform[] parentTransforms = goItem.transform.parent.GetComponentsInChildren<Transform>();
        // The search starts at goItem's parent, so goItem must be a direct child of the item root.
        // The label can be on that root or any of its descendants.
        foreach (Transform parentTransform in parentTransforms) {
            //インデックスオブジェクトの取得成功
            if (parentTransform.gameObject.name.Equals(ScrollView.OBJECT_NAME_INDEX)) {
                UILabel labelIndex = parentTransform.gameObject.GetComponent<UILabel>();

                if (labelIndex && parent) {
                    // Reads back the index written at creation, so "3" gives 3. Label text that is
                    // not an integer makes int.Parse throw.
                    parent.nPushIndex_ = int.Parse(labelIndex.text);
                    parent.pushButtonOnScrollViewItem(goItem.transform.parent.gameObject);
                    // Stops only after a successful report. A name match without a UILabel, or
                    // with parent unset, lets the search continue.
                    break;
                }
            }
        }
    }

    /**
     * スクロールビューのアイテム
     */
    public void pushItem(GameObject goItem) {
        //指定したスクロールビューのアイテムのインデックスを検索
        Transform[] parentTransforms = goItem.transform.parent.GetComponentsInChildren<Transform>();
        foreach (Transform parentTransform in parentTransforms) {
            //インデックスオブジェクトの取得成功
            if (parentTransform.gameObject.name.Equals(ScrollView.OBJECT_NAME_INDEX)) {
                UILabel labelIndex = parentTransform.gameObject.GetComponent<UILabel>();

                if (labelIndex && parent) {
                    parent.nPushIndex_ = int.Parse(labelIndex.text);
                    parent.pushItemOnScrollViewItem(goItem.transform.parent.gameObject);
                    break;
                }
            }
        }
    }
}
