/*
 * Pans, rotates and zooms an orthographic camera from touches so the scene stays under the
 * fingers. One finger drags the camera by the finger's movement converted to world units. Two
 * fingers rotate it by the angle between the old and new finger vectors, scale orthographicSize by
 * the change in their spread, and shift it so the world point under their midpoint stays put.
 * oldTouchPositions holds last frame's touches, and a null second entry means one-finger mode. A
 * switch between no, one and two or more fingers only restarts tracking, without moving the
 * camera.
 */
using UnityEngine;

/// <summary>
/// Touch camera.
/// パーピクセルで指に吸い付く維持と操作性を兼ね備えたタッチカメラ
/// </summary>
public class TouchCamera : MonoBehaviour
{

    /// <summary>
    /// ワールド座標で向かい合った２本指の中点が変わらないようにカメラを平行移動させます。
    /// その際カメラのサイズは視点からの距離に比例させ、また傾きに符号させます。
    /// 指が２動いたら２倍移動するように係数を調整しています。
    /// </summary>

    Vector2 oldTouchVector;
    float oldTouchDistance;
    Vector2?[] oldTouchPositions =
    {
        null,
        null
    };

    void Update()
    {

        if (Input.touchCount == 0)
        {

            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;

        }
        else
        {

            if (Input.touchCount == 1)
            {
                if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
                {

                    oldTouchPositions[0] = Input.GetTouch(0).position;
                    oldTouchPositions[1] = null;

                }
                else
                {
                    Vector2 newTouchPosition = Input.GetTouch(0).position;

                    // orthographicSize is half the view height in world units, so
                    // size*2/pixelHeight converts pixels to world units. For example, size 5 on a
                    // 1000-pixel-high view moves 0.01 units per pixel, opposite to the finger so
                    // the content follows it.
                    transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight * 2f));

                    oldTouchPositions[0] = newTouchPosition;
                }
            }
            else
            {
                if (oldTouchPositions[1] == null)
                {

                    oldTouchPositions[0] = Input.GetTouch(0).position;
                    oldTouchPositions[1] = Input.GetTouch(1).position;
                    oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                    oldTouchDistance = oldTouchVector.magnitude;

                }
                else
                {
                    Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);

                    Vector2[] newTouchPositions =
                    {
                        Input.GetTouch(0).position,
                        Input.GetTouch(1).position
                    };

                    Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                    float newTouchDistance = newTouchVector.magnitude;

                    // The old midpoint offset from the screen centre, (p0+p1-screen)/2 pixels
                    // times 2*size/height, reduces to (p0+p1-screen)*size/screen.y. Adding it
                    // moves the camera onto the old midpoint before rotating and zooming.
                    transform.position +=
                        transform.TransformDirection((Vector3)
                        ((oldTouchPositions[0] + oldTouchPositions[1] - screen)
                        * GetComponent<Camera>().orthographicSize / screen.y));

                    // The 2D cross product of the old and new vectors divided by both lengths is
                    // the sine of the turn angle. Clamp keeps rounding within the domain of Asin,
                    // and the radians are converted to degrees.
                    transform.localRotation *=
                        Quaternion.Euler(new Vector3(
                            0,
                            0,
                            Mathf.Asin(
                                Mathf.Clamp(
                                    (oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y)
                                        / oldTouchDistance / newTouchDistance, -1f, 1f
                                )
                            ) / Mathf.PI * 180
                        ));

                    // Spreading the fingers to twice their distance halves orthographicSize, a 2x
                    // zoom in.
                    GetComponent<Camera>().orthographicSize *=
                    oldTouchDistance / newTouchDistance;

                    // Subtracting the new midpoint offset, computed with the new size and
                    // rotation, puts the world point that was under the old midpoint under the new
                    // one.
                    transform.position -= transform.TransformDirection(
                        (Vector3)((newTouchPositions[0] + newTouchPositions[1] - screen)
                        * GetComponent<Camera>().orthographicSize / screen.y));

                    oldTouchPositions[0] = newTouchPositions[0];
                    oldTouchPositions[1] = newTouchPositions[1];
                    oldTouchVector = newTouchVector;
                    oldTouchDistance = newTouchDistance;

                }
            }
        }
    }
}
