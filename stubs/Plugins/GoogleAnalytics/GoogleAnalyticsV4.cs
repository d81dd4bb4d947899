// Stands in for the Google Analytics v4 plugin component: takes nothing, keeps nothing.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
}
