/*
 * Fills a horse name bar from a status: a name line with sex, age and name, plus class and rank
 * sprites found among this transform's children.
 */
using UnityEngine;


public class HorseNameBar : MonoBehaviour
    {
        public void setStatus(HorseBase.STATUS status)
        {
            UILabel t_label = transform.FindChild("Label(Name)").gameObject.GetComponent<UILabel>();

            // Age is taken at the current calendar date; when it is 100 or more and State is 2, a
            // localized text replaces the number.
            int t_age = UtilityProject.getHorseAge(status.Age, DataManager.Instance.calender.date);

            string ageText = t_age.ToString();
            if (t_age >= 100 && status.State == 2)
            {
                ageText = Localiz.str[776];
            }

            t_label.text = string.Empty + UtilityProject.SexString[status.Sex] + ageText + Localiz.str[150] + status.Name;

            // class 
            string t_spritename = UtilityProject.getClassSpriteName(status);
            GameObject t_game_object = transform.FindChild("Sprite (FarmStatusClass)").gameObject;
            NGUISupport.changeSpriteImage(t_game_object, t_spritename);

            // rank/capacity
            string t_capacity_name = UtilityProject.getRankSpriteName(status.rankCapacity);
            // (ex:N→NIcon)
            t_capacity_name += "Icon";
            GameObject t_game_object2 = transform.FindChild("Sprite (Capacity)").gameObject;
            NGUISupport.changeSpriteImage(t_game_object2, t_capacity_name);
        }
    }
