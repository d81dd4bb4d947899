/*
 * Fills and exposes the parts of a horse status panel. Awake picks the root for sprites and
 * labels, preferring a child named titleinfo and falling back to UIImages2. setHorseName writes
 * the class and rank sprites and the name line under that root. The getters hand out labels, arrow
 * sprites and gauges for callers to update. The two gauge getters search this transform directly
 * instead of the chosen root.
 */
using UnityEngine;

public class HorseInfo : MonoBehaviour
{
    private Transform uiRoot;
    private void Awake()
    {
        // The order matters: a panel holding both children uses titleinfo.
        uiRoot = transform.FindChild("titleinfo");
        if (uiRoot == null)
        {
            uiRoot = transform.FindChild("UIImages2");
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void setHorseName(HorseBase.STATUS status)
    {
        // class 
        string t_spritename = UtilityProject.getClassSpriteName(status);
        GameObject t_game_object = uiRoot.FindChild("Sprite (HorseClass)").gameObject;
        NGUISupport.changeSpriteImage(t_game_object, t_spritename);

        // rank/capacity
        string t_capacity_name = UtilityProject.getRankSpriteName(status.rankCapacity);
        // (ex:N→NIcon)
        t_capacity_name += "Icon";
        GameObject t_game_object2 = uiRoot.FindChild("Sprite (Capacity)").gameObject;
        NGUISupport.changeSpriteImage(t_game_object2, t_capacity_name);

        // name
        GameObject t_game_object_label = uiRoot.FindChild("Label(HorseName)").gameObject;
        UILabel t_label = t_game_object_label.GetComponent<UILabel>();
        // Age is computed with 0 as the date argument, while HorseNameBar passes the calendar
        // date; the label joins sex text, age, a localized separator and the name with no spaces
        // added.
        int t_age = UtilityProject.getHorseAge(status.Age, 0);
        t_label.text = "" + UtilityProject.SexString[status.Sex] + t_age + Localiz.str[149] + status.Name;
    }

    /// <summary>
    /// Gauges are looked up on this transform, not uiRoot, so they must be direct children of the
    /// panel itself.
    /// </summary>
    public TrainingGadge getSliderGrowth()
    {
        return transform.FindChild("UISliderGrowthGadge").GetComponent<TrainingGadge>();
    }

    public TrainingGadge getSliderFatique()
    {
        return transform.FindChild("UISliderFatigueGadge").GetComponent<TrainingGadge>();
    }

    /// <summary>
    /// Each getter searches for the child again on every call, matching the child name exactly;
    /// callers that update every frame repeat the lookup each time.
    /// </summary>
    public UILabel getLabelWeight()
    {
        return uiRoot.FindChild("Label(WeightCount)").GetComponent<UILabel>();
    }

    public UILabel getLabelWeightPM()
    {
        return uiRoot.FindChild("Label(WeightPlusMinus)").GetComponent<UILabel>();
    }

    public UILabel getLabelGrowth()
    {
        return uiRoot.FindChild("Label(GrowthCount)").GetComponent<UILabel>();
    }

    public UILabel getLabelGrowthPer()
    {
        return uiRoot.FindChild("Label(GrowthPer)").GetComponent<UILabel>();
    }

    public UILabel getLabelFatique()
    {
        return uiRoot.FindChild("Label(FatigureCount)").GetComponent<UILabel>();
    }

    public UILabel getLabelFatiquePer()
    {
        return uiRoot.FindChild("Label(FatigurePer)").GetComponent<UILabel>();
    }

    //------------------------------------
    public GameObject getTrainingIcon()
    {
        return uiRoot.FindChild("Sprite (training-condition-icon)").gameObject;
    }

    public GameObject getArrowGrowth()
    {
        return uiRoot.FindChild("Sprite (growthArrow)").gameObject;
    }

    public GameObject getArrowWeight()
    {
        return uiRoot.FindChild("Sprite (weightArrow)").gameObject;
    }

    public GameObject getArrowFatigue()
    {
        return uiRoot.FindChild("Sprite (fatigueArrow)").gameObject;
    }

    public GameObject getArrowCondition()
    {
        return uiRoot.FindChild("Sprite (conditionArrow)").gameObject;
    }
}
