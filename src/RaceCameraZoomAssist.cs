/*
 * A track-side zoom trigger: on wake it loads zoom nodes from a text resource into a table keyed
 * by node id, and each frame that the leading horse is within range it passes the accumulated
 * settings table to the race camera. Nodes chain through "next", and while the horse stays in
 * range the chain advances one node per frame until a node without "next" sets the name to "none".
 * The first in-range frame only sends the table and sets began, so node values are copied from the
 * second frame on.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Text.RegularExpressions;
using System.Globalization;

public class RaceCameraZoomAssist : MonoBehaviour
{
    /// <summary>
    /// Half the side of the gizmo square, and the strict less-than threshold for the 3D distance
    /// test in hitTestCircle.
    /// </summary>
    private const float AREA_RADIUS = 5.0f;

    /// <summary>
    /// Id of the node read next; "none" stops updates and turns the gizmo cyan.
    /// </summary>
    public string nodeName = string.Empty;
    public string currentNode = string.Empty;
    public float end;
    public float time;
    public float delay;
    public bool persistantMode;
    public float currentZoom;

    private bool began;
    private RaceCamera raceCamera;
    private RaceCameraAssist assist;
    /// <summary>
    /// Node id to per-node table; settings is overwritten key by key, so values from earlier nodes
    /// stay until a later node replaces them.
    /// </summary>
    private Hashtable midstreamZoomSettings = new Hashtable();
    private Hashtable settings = new Hashtable();

    void Awake() {
        // Both components must be on an object named "Camera(3D)", otherwise these lookups throw
        // before readNodes runs.
        raceCamera = GameObject.Find("Camera(3D)").GetComponent<RaceCamera>();
        assist = raceCamera.gameObject.GetComponent<RaceCameraAssist>();
        readNodes();
    }

    void Update()
    {
        // For debugging purposes
        currentZoom = assist.zoom;
        persistantMode = assist._persistentZoom;

        // Do not update if the zoom assistant is not within range
        if (raceCamera == null || (!hitTestCircle() || nodeName == "none")) 
        {
            return;
        }

        updateCameraZoom();
    }

    #region Debug Drawing
    void OnDrawGizmos()
    {
        // Corners of a square of side 2 * AREA_RADIUS around the local position at height 0.5,
        // e.g. radius 5 gives a 10 by 10 outline.
        float[] p1 = { gameObject.transform.localPosition.x + RaceCameraZoomAssist.AREA_RADIUS, gameObject.transform.localPosition.z + RaceCameraZoomAssist.AREA_RADIUS };
        float[] p2 = { gameObject.transform.localPosition.x - RaceCameraZoomAssist.AREA_RADIUS, gameObject.transform.localPosition.z - RaceCameraZoomAssist.AREA_RADIUS };
        float[] p3 = { gameObject.transform.localPosition.x - RaceCameraZoomAssist.AREA_RADIUS, gameObject.transform.localPosition.z + RaceCameraZoomAssist.AREA_RADIUS };
        float[] p4 = { gameObject.transform.localPosition.x + RaceCameraZoomAssist.AREA_RADIUS, gameObject.transform.localPosition.z - RaceCameraZoomAssist.AREA_RADIUS };

        Vector3 v1 = new Vector3(p1[0], 0.5f, p1[1]);
        Vector3 v2 = new Vector3(p3[0], 0.5f, p3[1]);
        Vector3 v3 = new Vector3(p2[0], 0.5f, p2[1]);
        Vector3 v4 = new Vector3(p4[0], 0.5f, p4[1]);

        Gizmos.color = Color.magenta;

        if (nodeName == "none")
        {
            Gizmos.color = Color.cyan;
        }

        Gizmos.DrawLine(v3, v4);
        Gizmos.DrawLine(v3, v2);
        Gizmos.DrawLine(v2, v1);
        Gizmos.DrawLine(v4, v1);
        Gizmos.DrawLine(transform.position, raceCamera.leadingHorse.transform.position);
    }
    #endregion

    #region General Methods
    // Tests for intersection in a radius
    bool hitTestCircle()
    {
        if (raceCamera.leadingHorse != null && Vector3.Distance(raceCamera.leadingHorse.transform.position, gameObject.transform.position) < RaceCameraZoomAssist.AREA_RADIUS)
        {
            return true;
        }

        return false;
    }

    // Update the midstream zoom
    public void updateCameraZoom()
    {
        // Get the end of the node and apply any changes to the new settings.
        if (began && parseNode("end") != null)
        {
            settings["end"] = end = (float)parseNode("end");
            settings["time"] = time = (float)parseNode("time");
            settings["delay"] = delay = (float)parseNode("delay");
            currentNode = nodeName;

            // If there is another node then move to that. If not, then this is cool
            // as this runs once and then ignores it until another overlap.
            if (parseNode("next") != null)
            {
                nodeName = (string)parseNode("next");
            }
            else
            {
                // Makes parseNode return null and Update return early.
                nodeName = "none";
            }
        }

        // Set the position if set
        if (parseNode("position") != null)
        {
            gameObject.transform.position = (Vector3)parseNode("position");
        }

        raceCamera.updateMidstreamZoom(settings);
        began = true;
    }

    // Read the midstream zoom nodes.
    private void readNodes()
    {
        TextAsset cameraData = (TextAsset)Resources.Load("text/cameraData");

        if (cameraData != null)
        {
            // Line endings are normalised to "\n" before the XML is parsed.
            string cameraDataText = Regex.Replace(cameraData.text, @"\r\n", "\n");
            XMLStringParser xml = new XMLStringParser(cameraDataText);
            XmlNodeList zooms = xml.getNodeListByPath("root/midstreamZoom/zoom");

            foreach (XmlNode node in zooms)
            {
                // Add a new hashtable for this node
                Hashtable settings = new Hashtable();

                // Since we want to move the position, be sure to do it exclusively.
                if (node.Attributes["end"] != null)
                {
                    settings["end"] = float.Parse(node.Attributes["end"].Value, CultureInfo.InvariantCulture);
                    settings["time"] = float.Parse(node.Attributes["time"].Value, CultureInfo.InvariantCulture);
                    settings["delay"] = float.Parse(node.Attributes["delay"].Value, CultureInfo.InvariantCulture);
                }

                if (node.Attributes["move"] != null)
                {
                    // "move" holds "x,z"; y is always 0.
                    string[] coords = node.Attributes["move"].Value.Split(',');
                    settings["position"] = new Vector3(float.Parse(coords[0], CultureInfo.InvariantCulture), 0.0f, float.Parse(coords[1], CultureInfo.InvariantCulture));
                }

                if (node.Attributes["next"] != null)
                {
                    settings["next"] = node.Attributes["next"].Value;
                }

                // A repeated id replaces the earlier node, and a node without an id throws.
                midstreamZoomSettings[node.Attributes["id"].Value] = settings;
            }
        }
    }

    // Safetly parses the requested data
    private object parseNode(string attr)
    {
        // The Hashtable indexer yields null for an unknown key, so "none" or a missing node gives
        // null.
        if (midstreamZoomSettings[nodeName] is Hashtable)
        {
            return (midstreamZoomSettings[nodeName] as Hashtable)[attr];
        }

        return null;
    }
    #endregion
}
