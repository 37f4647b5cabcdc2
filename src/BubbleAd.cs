/*
 * Moves a bubble in the plane and scales it in and out. Free motion runs along a stored direction
 * with a speed that decays each step. Follow mode steers toward a target point instead. The inner
 * icon is offset against the motion. Update is empty, so an outside caller must drive Move,
 * SaveLastPosition, CheckStress and MoveIcon. Init must run before ShowBubble or HideBubble, since
 * it fills the scales they use and subscribes EndOfAnim, which chains the scale animations and
 * raises EndOfbubbleEvent once a hide finishes.
 */
using System;
using UnityEngine;

public class BubbleAd : MonoBehaviour {
    public static bool ICON_PHYSICS_ON = true;

    public event BubbleAction EndOfbubbleEvent;

    public void Init(string tagAd, Texture2D tex) {
        float widthHole = renderer.bounds.size.x;
        float widthIcon = icon.renderer.bounds.size.x;
        // The icon's centre may shift half the width difference before its edge reaches the
        // bubble's edge, e.g. widths 2 and 1 give 0.5.
        maxIconShift = (widthHole - widthIcon) / 2;
        this.tagAd = tagAd;
        icon.renderer.material.mainTexture = tex;
        SetScaleParams();
        AnimMaster.stopAnimationEvent += EndOfAnim;
    }

    public GameObject icon;

    private int wallCollisionCount = 0;
    private float maxIconShift = 5f;
    public bool HaveWallCollision { get; set; }

    public float Speed {
        get {
            // While following, speed is the distance between the last two saved positions, floored
            // at 0.01, so a move of 0.005 reports 0.01.
            if (IsFollow) {
                if ((previousPosition - lastPosition).magnitude > 0.01f) {
                    return (previousPosition - lastPosition).magnitude;
                }
                return 0.01f;
            }
            return speed;
        }
    }

    public Vector3 Direction {
        get {
            return direction;
        }
    }

    public Vector3 LastPosition {
        get {
            return lastPosition;
        }
    }

    private const float animSpeed = 1f;
    private float speed = 0;
    public bool IsFollow { get; set; }
    private Vector3 direction;

    private Vector3 previousPosition, lastPosition;

    private Vector3 followPoint;

    public bool bounce = false;

    public const float START_SPEED = 0.2f;
    private const float speedDecay = 0.99f;
    private bool move = false;
    private Vector3 hVect, dist;

    private string tagAd;

    /// <summary>
    /// Static, so every bubble shares it and each Init overwrites it with its own scale.
    /// </summary>
    public static Vector3 scaleNormal;

    public static Vector3 scaleSmall;
    private static Vector3 scaleStep;
    private int scaleUpId, scaleDownId;
    private bool show = false;
    private int showStep = 0;

    public bool IsBubbleMoving() {
        return move;
    }

    private void OnEndOfBubble(BubbleAd bubble) {
        if (EndOfbubbleEvent != null) {
            EndOfbubbleEvent.Invoke(bubble);
        }
    }

    public string Tag {
        get {
            return tagAd;
        }
    }

    private void Update() {
    }

    public void SaveLastPosition() {
        previousPosition = lastPosition;
        lastPosition = transform.position;
    }

    public void CheckStress() {
        if (IsFollow) {
            return;
        }

        // A collision adds 2 and a clear step subtracts 1, so only an exact count of 3 fires, e.g.
        // hit, clear, hit (2, 1, 3), or hit, hit, clear (2, 4, 3).
        if (HaveWallCollision) {
            wallCollisionCount += 2;
        } else if (wallCollisionCount > 0) {
            wallCollisionCount--;
        }

        if (wallCollisionCount == 3) {
            wallCollisionCount = 0;
            hVect = Vector3.zero;
            // Each component lies in 0.01 to 1.01 with a random sign and is not normalized, so the
            // kick's length varies.
            hVect.x = UnityEngine.Random.value + 0.01f;
            hVect.y = UnityEngine.Random.value + 0.01f;

            if (UnityEngine.Random.value > 0.5f) {
                hVect.x *= -1;
            }

            if (UnityEngine.Random.value > 0.5f) {
                hVect.y *= -1;
            }

            // A stalled bubble still gets a kick of at least 0.1.
            if (speed < 0.1f) {
                BubbleBounce(0.1f, hVect);
            } else {
                BubbleBounce(speed, hVect);
            }
        }
    }

    public void Move() {
        // Reset first, so a collision only counts for CheckStress if it is flagged after Move
        // runs.
        HaveWallCollision = false;
        if (IsFollow) {
            dist = followPoint - transform.position;
            // Snaps onto the target when one step would overshoot it.
            if (dist.magnitude < speed) {
                transform.position = followPoint;
                speed = 0;
            } else {
                transform.position += dist.normalized * speed;
            }
        } else if (move) {
            if (float.IsNaN(direction.x)) {
                direction.x = 0;
            }
            if (float.IsNaN(direction.y)) {
                direction.y = 0;
            }
            if (float.IsNaN(speed)) {
                speed = 0;
            }
            transform.position += direction * speed;

            // From START_SPEED, 0.2 falls below 0.005 after about 367 calls (0.99^367 ≈ 0.025).
            speed *= speedDecay;

            if (speed < 0.005f) {
                move = false;
            }
        }
    }

    public void ContinueMoving() {
        // If both saved positions are equal, the direction is zero and the bubble stays put.
        direction = (lastPosition - previousPosition).normalized;
        move = true;
    }

    public void Follow(Vector3 follow) {
        speed = START_SPEED;
        // Keeping the bubble's own z limits following to the plane.
        follow.z = transform.position.z;
        followPoint = follow;
        move = false;
    }

    public void MoveIcon() {
        if (!ICON_PHYSICS_ON) {
            return;
        }

        // When SaveLastPosition runs before Move, this points back against the motion, so the icon
        // drifts to the trailing side.
        dist = lastPosition - transform.position;
        dist = dist.normalized;
        dist.z = 0;

        hVect = icon.transform.localPosition;
        hVect.z = 0;

        if (IsFollow || move) {
            float posBonus;

            if (move) {
                posBonus = speed;

                // Each step is capped at 0.066 while drifting and fixed at 0.02 while following.
                if (posBonus > 0.06600001f) {
                    posBonus = 0.06600001f;
                }
            } else {
                posBonus = 0.020000001f;
            }
            dist.z = 0;
            hVect = hVect + (dist.normalized * posBonus);
            // A step that would exceed maxIconShift is dropped and the icon stays where it is.
            if (hVect.magnitude <= maxIconShift) {
                hVect.z = icon.transform.localPosition.z;
                icon.transform.localPosition = hVect;
            }
        } else {
            hVect = new Vector3(0, 0, icon.transform.localPosition.z);
            // At rest the icon closes 2% of its distance to the centre per call.
            icon.transform.localPosition = Vector3.Lerp(icon.transform.localPosition, hVect, 0.020000001f);
        }
    }

    /// <summary>
    /// Show pulse: the bubble alternates above and below scaleNormal with steps of scaleStep/n and
    /// duration 0.15/n, and settles at scaleNormal when n reaches 5. Hide: it grows first, then
    /// shrinks to zero, and then EndOfbubbleEvent is raised.
    /// </summary>
    // The event is static and would keep calling a destroyed bubble.
    private void OnDestroy() {
        AnimMaster.stopAnimationEvent -= EndOfAnim;
    }

    private void EndOfAnim(int id) {
        if (id == scaleUpId) {
            if (show) {
                showStep++;
                if (showStep <= 5) {
                    // With scaleStep at 10%, a show's targets run 1.1, 0.95, about 1.033, 0.975,
                    // then 1.0 times scaleNormal.
                    if (showStep == 5) {
                        scaleDownId = AnimMaster.ScaleTo(gameObject, scaleNormal, 0.15f / showStep);
                    } else {
                        scaleDownId = AnimMaster.ScaleTo(gameObject, scaleNormal - scaleStep / showStep, 0.15f / showStep);
                    }
                }
            } else {
                // Zero in all three axes, z included.
                scaleDownId = AnimMaster.ScaleTo(gameObject, scaleSmall * 0, 0.15f);
            }
            // Clearing the handled id keeps a later animation with the same id from restarting
            // this chain.
            scaleUpId = -1;
        } else if (id == scaleDownId) {
            if (show) {
                showStep++;
                if (showStep <= 5) {
                    if (showStep == 5) {
                        scaleUpId = AnimMaster.ScaleTo(gameObject, scaleNormal, 0.15f / showStep);
                    } else {
                        scaleUpId = AnimMaster.ScaleTo(gameObject, scaleNormal + scaleStep / showStep, 0.15f / showStep);
                    }

                }
            } else {
                OnEndOfBubble(this);
            }
            scaleDownId = -1;
        }
    }

    public void ClickBubble() {
        HideBubble();
    }

    public void Bounce(Vector2 direction) {
        // Multiplies component-wise, so (-1, 1) mirrors x; speed is unchanged.
        this.direction.x = this.direction.x * direction.x;
        this.direction.y = this.direction.y * direction.y;
    }

    public void BubbleBounce(float speed, Vector3 direction) {
        this.direction = direction;

        this.speed = speed;

        // Speed is capped at START_SPEED, but the direction is stored unnormalized, so the step
        // length is speed times its length.
        if (this.speed > START_SPEED) {
            this.speed = START_SPEED;
        }

        // While following, the values are stored but free motion does not start.
        if (!IsFollow) {
            move = true;
        }
    }

    public float GetSwipeDistance() {
        return 0f;
    }

    private void SetScaleParams() {
        scaleNormal = transform.localScale;
        // A scale of (2,2,1) gives small (0.5,0.5,1) and step (0.2,0.2,0.1).
        scaleSmall = scaleNormal * 0.25f;
        scaleSmall.z = scaleNormal.z;
        scaleStep = scaleNormal * 0.1f;
    }

    public void ShowBubble() {
        showStep = 1;
        show = true;
        scaleUpId = AnimMaster.ScaleFromTo(gameObject, scaleSmall, scaleNormal + scaleStep / showStep, 0.3f);
    }

    public void HideBubble() {
        showStep = 1;
        show = false;
        // Grows to 120% of scaleNormal first, using START_SPEED's 0.2 as the duration.
        scaleUpId = AnimMaster.ScaleTo(gameObject, scaleNormal + scaleStep * 2, START_SPEED);
    }
}
