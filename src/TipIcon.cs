/*
 * Keeps an icon for model on the UI layer: it projects the model's world position to the screen,
 * clamps it inside the screen edges, and converts it to UI units. The icon is opaque only when the
 * model sits at or beyond a screen edge, so it marks off-screen targets and is invisible
 * otherwise.
 */
using UnityEngine;

public class TipIcon : MonoBehaviour {

    public GameObject model = null;
    public Camera camera3D = null;

    private float screenW;
    private float screenH;
    private float iconW;
    private float orthographicSize = 384;
    private float rate;
    private Vector2 UIPos;

    private GameObject UI;
    private float aphle = 1;


    void Start ()
    {
        UI = GameObject.Find("UI");

        iconW = 22.5f;
        screenW = Screen.width;
        screenH = Screen.height;
        orthographicSize = 384;
        // rate converts pixels to UI units by mapping half the screen height to 384, so a
        // 768-pixel-high screen gives 1 and a 1536-pixel one gives 0.5.
        rate = orthographicSize / (screenH / 2);

        // camera3D is always replaced by the object named "Main Camera", even if it was set in the
        // inspector.
        camera3D = GameObject.Find("Main Camera").camera;
    }

    void Update()
    {
        // The world rotation is reset every frame, so the icon stays upright even if its parent
        // rotates.
        this.transform.rotation = Quaternion.Euler(0, 0, 0);

        Vector3 playerScreenPos = camera3D.WorldToScreenPoint(model.transform.position);
        // A negative z means the model is behind the camera; the icon then keeps its last position
        // and alpha for this frame.
        if (playerScreenPos.z < 0)
        {
            return;
        }
        Vector2 playerUIPos = playerScreenPos;

        // Clamping keeps the icon's 22.5-pixel half-width on screen. For example, on a 1024-wide
        // screen an x of 1100 becomes 1001.5.
        if (playerUIPos.x <= iconW)
        {
            playerUIPos.x = iconW;
        }
        else if (playerUIPos.x >= (screenW - iconW))
        {
            playerUIPos.x = (screenW - iconW);
        }

        if (playerUIPos.y <= iconW)
        {
            playerUIPos.y = iconW;
        }
        else if (playerUIPos.y >= (screenH - iconW))
        {
            playerUIPos.y = (screenH - iconW);
        }

        // Only clamped or exactly-on-edge positions satisfy this test, so a model well inside the
        // screen gets alpha 0 and the icon disappears.
        if (playerUIPos.x <= iconW || playerUIPos.x >= screenW - iconW || playerUIPos.y <= iconW || playerUIPos.y >= screenH - iconW)
            aphle = 1f;
        else
            aphle = 0f;

        playerUIPos.x *= rate;
        playerUIPos.y *= rate;
        // The screen origin is the bottom-left corner, so subtracting half the screen in UI units
        // centres the result on the UI object's position.
        playerUIPos.x += UI.transform.position.x - screenW / 2 * rate;
        playerUIPos.y += UI.transform.position.y - screenH / 2 * rate;

        this.transform.position = new Vector3(playerUIPos.x, playerUIPos.y, -110);
        this.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, aphle);
    }





}
