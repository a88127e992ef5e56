/*
 * Turns a collider-backed sprite into a HUD button. Each frame, while it is active, it raycasts
 * from the HUD camera at each touch (iPhone) or at the mouse. A press that hits its own collider
 * shrinks it with iTween, swaps in texture2 and raises TouchDown_Click_Event. The release restores
 * the scale and sprite and raises TouchUp_Click_Event. Start locks landscape, finds a
 * "HUDCamera"-tagged camera if none is set, adjusts x scale and position to the screen aspect,
 * then stores the resulting scale as the resting size. A disabled button still tracks presses but
 * shows nothing and raises no events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogButton : MonoBehaviour
{
    public Sprite texture1;
    public Sprite texture2;
    /// <summary>
    /// True between a press that hit this button and the next release.
    /// </summary>
    private bool isTouchDown = false;
    public bool hasTexture = false;
    private bool disabled = false;

    private SpriteRenderer render;

    public Camera cam;
    /// <summary>
    /// Transform stored when a press lands on this button; a non-null value means the current press
    /// began here.
    /// </summary>
    private Transform selected;
    /// <summary>
    /// Subtracted from the resting scale while pressed; with px = 1, the pressed x scale is 0.5.
    /// </summary>
    public float offsetX = 0.5f;
    public float offsetY = 0.5f;

    /// <summary>
    /// Captured after makeMultiresolution, so the pressed and released sizes are relative to the
    /// aspect-adjusted scale.
    /// </summary>
    private float px;
    private float py;

    public int Tagging;

    private bool isActive = true;

    public event Action<GameObject> TouchDown_Click_Event;
    public event Action<GameObject> TouchUp_Click_Event;

    public bool MultiresPosition = true;
    public bool MultiresScale = true;
    public int DefaultScreenHeight = 640;
    public int DefaultScreenWidth = 960;

    //Start
    void Start() {
        // Every button's Start forces landscape orientation.
        Screen.orientation = ScreenOrientation.Landscape;

        if(cam == null) {
            cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
        }
        //multiresolution
        if(MultiresScale && MultiresPosition) {
            // When both flags are false, the scale and position are left untouched.
            makeMultiresolution(true, true);
        } else if(MultiresPosition) {
            makeMultiresolution(false, true);
        } else if(MultiresScale) {
            makeMultiresolution(true, false);
        }
        px = transform.localScale.x;
        py = transform.localScale.y;
        render = GetComponent<SpriteRenderer>();
    }

    //set and get button state
    public void SetActive(bool s) {
        // Toggles only the input polling in Update; the GameObject itself stays active.
        isActive = s;
    }

    public bool GetActive() {
        return isActive;
    }

    //set and get disabled state
    public void SetDisable(bool s) {
        // While disabled, presses are still tracked but no tween, sprite change or event happens.
        disabled = s;
    }

    public bool isDisabled() {
        return disabled;
    }

    //back to normal texture
    public void Normal() {
        // Does nothing unless hasTexture is set; render is assigned in Start.
        if (hasTexture) {
            render.sprite = texture1;
        }
    }

    //set to other texture
    public void Selected() {
        if (hasTexture) {
            render.sprite = texture2;
        }
    }

    void Update() {
        if(isActive) {
            // Mouse ray by default; the iPhone branch replaces it with one ray per touch.
            Ray camRay = cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit camHit;

            // Only this branch requires the hit collider to be tagged "Button"; the mouse branch
            // accepts any collider it hits.
            if(Application.platform == RuntimePlatform.IPhonePlayer) {
                for(var i = 0; i < Input.touchCount; i++) {
                    Touch t = Input.GetTouch(i);
                    camRay = cam.ScreenPointToRay(t.position);
                    if(t.phase == TouchPhase.Began) {
                        if(Physics.Raycast(camRay, out camHit, 100) && camHit.collider.tag == "Button") {
                            MonoBehaviour.print("jump");
                            //check whether the ray is touching the object or not, if(yes) and the button is active, do with button state
                            if(camHit.collider.transform == transform) {
                                selected = transform;
                                isTouchDown = true;
                                if(!disabled) {
                                    if(hasTexture) {
                                        render.sprite = texture2;
                                    }
                                    iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                    if(TouchDown_Click_Event != null) {
                                        TouchDown_Click_Event(gameObject);
                                    }
                                }

                            }
                        }
                    } else if(t.phase == TouchPhase.Ended) {
                        // Any touch reaching Ended releases the button, whichever finger pressed
                        // it.
                        if(isTouchDown) {
                            isTouchDown = false;
                            if(!disabled) {
                                iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                if(hasTexture) {

                                    render.sprite = texture1;
                                }
                                if(TouchUp_Click_Event != null) {
                                    TouchUp_Click_Event(gameObject);
                                }
                            }
                        }
                        selected = null;
                    }
                }
            } else {

                //when the button is pressed, this function will be activated
                if(Input.GetMouseButtonDown(0)) {

                    //check whether the ray is touching the object or not, if(yes) and the button is active, do with button state
                    if(Physics.Raycast(camRay, out camHit, 100)) {
                        if(camHit.collider.transform == transform) {
                            selected = transform;
                            isTouchDown = true;
                            if(!disabled) {
                                if(hasTexture) {
                                    render.sprite = texture2;
                                }
                                iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                                if(TouchDown_Click_Event != null) {
                                    TouchDown_Click_Event(gameObject);
                                }
                            }
                        }
                    }
                }

                //when the button is hold yet not released and not disabled, check whether...
                //the ray is touching object or not and the button is as same as the selected button,
                //change button state back and forth
                if(Input.GetMouseButton(0) && selected && !disabled) {
                    if(Physics.Raycast(camRay, out camHit, 100)) {
                        if(selected == camHit.collider.transform) {
                            if(isTouchDown) {
                                if(hasTexture) {
                                    render.sprite = texture2;
                                }
                                iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                            } else {
                                iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                            }
                        }
                    }
                } else if(Input.GetMouseButtonUp(0) && selected) {
                    if(isTouchDown) {
                        isTouchDown = false;
                        if(!disabled) {
                            iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
                            if(hasTexture) {
                                render.sprite = texture1;
                            }
                            if(TouchUp_Click_Event != null) {
                                TouchUp_Click_Event(gameObject);
                            }
                        }
                    }
                    selected = null;
                }
            }
        }
    }

    //get current render position
    private Rect createRect() {
        // Screen-space rectangle around the sprite, with y measured from the top of the screen by
        // subtracting from Screen.height.
        return new Rect(cam.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width) / 2, (Screen.height) - cam.WorldToScreenPoint(transform.position).y - (Utils.getY(render.sprite.rect.height) / 2), Utils.getX(render.sprite.textureRect.width), Utils.getY(render.sprite.textureRect.height));
    }

    public void makeMultiresolution(bool MultiresScale, bool MultiresPosition) {
        float Swidth = Screen.width;
        float Sheight = Screen.height;

        float Mscale = transform.localScale.x;
        float Mscaley = transform.localScale.y;

        // Example: scale 1 on 1920x1080 gives 1 × 640/960 × 1.778 ≈ 1.185; on 960x640 the factor
        // is 1, so nothing changes.
        float newScale = Mscale * DefaultScreenHeight / DefaultScreenWidth * (Swidth / Sheight);

        float newScaley = Mscaley * DefaultScreenWidth / DefaultScreenHeight * (Swidth / Sheight);

        if(MultiresScale) {
            transform.localScale = new Vector3(newScale, transform.localScale.y, transform.localScale.z);
        }

        if(MultiresPosition) {

            // The x position uses the same factor, e.g. x = 2 at 16:9 becomes about 2.37; y and z
            // stay as they are.
            float newX = transform.localPosition.x * DefaultScreenHeight / DefaultScreenWidth * (Swidth / Sheight);
            transform.localPosition = new Vector3(newX, transform.localPosition.y, transform.localPosition.z);
        }
    }
}
