/*
 * Fills a race header's three labels from ids. The title is the track name plus a localized
 * suffix, the middle line pairs the class with the race name, and the last line joins length,
 * ground type and condition.
 */
using UnityEngine;

public class RaceInfo : MonoBehaviour
{

    public void init( int condition, int course, int trackLength, string raceName, int rank, int round, int ground )
    {
        string _nResult = string.Empty;
        string _nTitle = string.Empty;
        string _nPlace = string.Empty;
        string _nClass = string.Empty;
        string _nGround = string.Empty;

        _nResult = "(" + RaceUtility.getStringFromCondition( condition ) + ")";
        _nTitle = RaceUtility.getStringFromTrackId( course ) + Localiz.str[619];
        _nPlace = trackLength.ToString() + "m";

        // Only ranks 6 to 11 get a class name; e.g. rank 5 leaves it empty, so the middle label
        // starts with a space.
        if ( 6 <= rank && rank <= 11 )
        {
            _nClass = RaceUtility.getStringFromRankId( rank );
        }

        _nGround = RaceUtility.getStringFromTrackType( ground );

        // assign value to the game object
        string _t0 = _nTitle;
        string _t1 = _nClass + " " + raceName;
        string _t2 = _nPlace + " " + _nGround + " " + _nResult;

        // The child objects top, down and right must each carry a UILabel.
        transform.FindChild( "top" ).GetComponent<UILabel>().text = _t0;
        transform.FindChild( "down" ).GetComponent<UILabel>().text = _t1;
        transform.FindChild( "right" ).GetComponent<UILabel>().text = _t2;
    }

}
