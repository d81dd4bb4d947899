/*
 * Turns a course object's children into ground-plane points and draws the course in the editor. In
 * Start, an active course reads each child's world x and z in child order into coursePoints, then
 * destroys itself. OnDrawGizmos draws the children in the same order as a yellow line.
 */
using UnityEngine;

public class VectorCourse : MonoBehaviour {
    public bool isActive;
    public float[,] coursePoints;
    bool debugging;
    int indexer;
    void Start() {
        if (isActive == true) {
            coursePoints = retrievePath(); 
        }
    }

    public float[,] retrievePath() {
        int childrenCount = transform.childCount;
        // One [x, z] row per child; with no children the array is 0 by 2.
        float[,] points = new float[childrenCount, 2];

        if (childrenCount > 0) {
            int i = 0;

            foreach (Transform child in transform) {
                points[i, 0] = child.transform.position.x;
                points[i, 1] = child.transform.position.z;
                ++i;
            }
        }

        // Destroy is deferred until the end of the frame, so the method still returns its points
        // before the object and its children are removed.
        Destroy(gameObject);

        return points;
    }

    void OnDrawGizmos() {
        if (isActive) {
            if (coursePoints != null && debugging == true) {
                Gizmos.color = Color.green;
                // indexer must be a valid row of coursePoints.
                Gizmos.DrawSphere(new Vector3(0 + coursePoints[indexer, 0], 0, 0 + coursePoints[indexer, 1]), 10);
            }

            Gizmos.color = Color.yellow;
            int childrenCount = transform.childCount;

            Vector3 a, b;
            float[,] points = new float[childrenCount, 2];

            if (childrenCount > 0) {
                int i = 0;

                // The line starts at the first child raised to height 1, so the first segment is a
                // short vertical stub.
                b = new Vector3(gameObject.transform.GetChild(0).transform.position.x, 1, gameObject.transform.GetChild(0).transform.position.z);

                foreach (Transform child in transform) {
                    a = child.transform.position;
                    Gizmos.DrawLine(b, a);
                    b = a;
                    points[i, 0] = a.x;
                    points[i, 1] = a.z;
                    ++i;
                }
            }
        }
    }
}
