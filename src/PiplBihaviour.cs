/*
 * Controls a passenger waiting at a station. Start picks a random idle animation, records the
 * start position and counts how many stops the passenger will ride. In Update, wake cycles idle
 * animations. goBus walks to the bus door when the door is open and the bus is slow, then pays. It
 * gives up and is destroyed after 20 seconds of the bus moving too fast. ExitBus counts down
 * stops; at the destination it places the passenger at the door and walks them toward a random
 * target with ray-based obstacle avoidance, destroying them once off-screen.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class PiplBihaviour : MonoBehaviour {
    public BasSttnBih sttn;

    private State myState;
    private Animator anim;
    public int destinationStation;
    private float idlePause;
    private float nextPause;
    public Rigidbody rig;
    private Vector3 posStart;
    private float timeWake;
    private Renderer childRenderer;
    private Camera mainCamera;

    private float steering;
    private float obstacleSteering;
    private CapsuleCollider capsuleCollider;

    public float walkSpeed = 5.0f;
    public float angularSpeed = 90.0f;
    private float speed;
    private Vector3 target;


    void Start()
    {
        childRenderer = GetComponentInChildren<Renderer>();
        mainCamera = Camera.main;
        anim = GetComponent<Animator>();
        capsuleCollider = GetComponent<CapsuleCollider>();
        anim.SetInteger("bihaviour", UnityEngine.Random.Range(0, 3));
        nextPause = UnityEngine.Random.Range(1f, 3f);
        rig = GetComponent<Rigidbody>();
        rig.isKinematic = true;
        posStart = transform.position;
        speed = walkSpeed;
        CountDestination();
    }

    void CountDestination()
    {
        // Follows the nextStation chain until it is null, reaches a station with flagLast, or
        // takes 10 hops. i ends as the number of hops taken.
        BasSttnBih nextSt = sttn.nextStation;
        var i = 0;
        while (nextSt != null && !nextSt.flagLast && i < 10)
        {
            nextSt = nextSt.nextStation;
            i++;
        }

        // Random.Range with ints excludes the maximum, so i = 3 gives 1 or 2, and i = 1 gives 1.
        // With i = 0 the inspector value stays.
        if (i > 0) destinationStation = UnityEngine.Random.Range(1, i);
    }

    void Update()
    {
        switch (myState)
        {
            case State.wake:
                // The idle animation is swapped at random intervals of 1 to 3 seconds.
                if (idlePause > nextPause)
                {
                    anim.SetInteger("bihaviour", UnityEngine.Random.Range(0, 3));
                    nextPause = UnityEngine.Random.Range(1f, 3f);
                    idlePause = 0;
                }
                else idlePause += Time.deltaTime;
                break;
            case State.goBus:
                if (gGame.instance.doorisopened)
                {
                    // A squared speed under 4 means under 2 units per second, which avoids a
                    // square root.
                    if (PlayerCar.Instance.rig.velocity.sqrMagnitude < 4)
                    {
                        anim.SetInteger("bihaviour", 3);
                        Vector3 dir = PlayerCar.Instance.doorPos.position - transform.position;
                        // The direction is flattened so the passenger stays upright while facing
                        // the door.
                        transform.forward = new Vector3(dir.x, 0, dir.z);
                        // This takes effect because GoBus turned off isKinematic.
                        rig.velocity = transform.forward * 3;
                        // Within 3 units of the door, the passenger pays, the station's RemovePiple
                        // is called and the wait timer resets.
                        if (dir.magnitude < 3)
                        {
                            GameController.instance.Pay();
                            sttn.RemovePiple(this);
                            timeWake = 0;
                        }
                    }
                    else
                    {
                        // A passenger who was walking returns to a random idle animation.
                        if (anim.GetInteger("bihaviour") == 3) anim.SetInteger("bihaviour", UnityEngine.Random.Range(0, 3));
                        timeWake += Time.deltaTime;
                        // timeWake grows only while the door is open and the bus is too fast. It
                        // is reset only after paying.
                        if (timeWake > 20)
                        {
                            sttn.RemovePiple(this);
                            PlayerCar.Instance.newPassengers.Remove(this);
                            Destroy(this.gameObject);
                        }
                    }
                }
                break;
            case State.exitBus:
                Move();
                break;
        }
    }

    void Move()
    {
        // Turning uses obstacleSteering, which the coroutine refreshes. The steering computed
        // below is what Steering returns when no ray hits.
        transform.Rotate(0, obstacleSteering * angularSpeed * Time.deltaTime, 0);
        transform.Translate(0, 0, speed * Time.deltaTime);
        // Signed angle from facing to the self-to-target direction, scaled to -1..1 (a target 90° to
        // the right gives 0.5, turning right).
        steering = -Vector2.SignedAngle(new Vector2(transform.forward.x, transform.forward.z), new Vector2(target.x - transform.position.x, target.z - transform.position.z)) / 180;
    }

    /// <summary>
    /// Casts two 3-unit rays forward from points 0.3 beyond each side of the capsule, raised to the
    /// radius plus 0.7. A hit on the left only gives 1 (turn right); a hit on the right only gives
    /// -1. With no hits it falls back to steering toward the target.
    /// </summary>
    float Steering()
    {
        var forw = transform.TransformDirection(Vector3.forward);
        var leftOff = -capsuleCollider.radius - 0.3f;
        var rightOff = capsuleCollider.radius + 0.3f;
        var height = capsuleCollider.radius + 0.7f;
        RaycastHit wallHit, wallHit2;
        Physics.Raycast(transform.TransformPoint(leftOff, height, 0), forw, out wallHit, 3.0f,-1);
        Physics.Raycast(transform.TransformPoint(rightOff, height, 0), forw, out wallHit2, 3.0f,-1);

        if (wallHit.collider != null)
        {
            // When both rays hit, the passenger turns away from the nearer one. Equal distances
            // also give 1.
            if (wallHit2.collider != null && wallHit.distance < 10)
            {
                if (wallHit.distance < wallHit2.distance) return 1.0f;
                else if (wallHit.distance > wallHit2.distance) return -1.0f;
                else if (wallHit.distance < 0.5f) return 1.0f;
            }
            return 1.0f;
        }

        if (wallHit2.collider != null)
        {
            return -1.0f;
        }

        return steering;
    }

    IEnumerator CheckObstacles()
    {
        while (true)
        {
            obstacleSteering = Steering();
            // Refreshes the obstacle steering twenty times per second.
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator CheckVisible()
    {
        while (true)
        {
            // Checked every 0.33 seconds. The passenger is removed as soon as the renderer bounds
            // leave the camera frustum.
            if (IsVisibleFrom() == false)
            {
                gameObject.SetActive(false);
                Destroy(gameObject);
            }
            yield return new WaitForSeconds(0.33f);
        }
    }

    public bool IsVisibleFrom()
    {
        var planes = GeometryUtility.CalculateFrustumPlanes(mainCamera);
        return GeometryUtility.TestPlanesAABB(planes, childRenderer.bounds);
    }

    enum State
    {
        wake,
        goBus,
        goBack,
        exitBus
    }

    public void GoBus()
    {
        myState = State.goBus;
        rig.isKinematic = false;
    }

    /// <summary>
    /// Update has no case for goBack, so the passenger stands still at the start position.
    /// </summary>
    public void GoBack()
    {
        myState = State.goBack;
        rig.isKinematic = true;
        transform.position = posStart;
    }

    public bool ExitBus()
    {
        // Called once per stop. With destinationStation 2, the first call returns false and the
        // second puts the passenger at the door and returns true.
        destinationStation--;
        if (destinationStation <= 0)
        {
            transform.position = PlayerCar.Instance.doorPos.position;
            transform.forward = PlayerCar.Instance.doorPos.forward;
            this.gameObject.SetActive(true);
            myState = State.exitBus;
            StartCoroutine(CheckVisible());
            StartCoroutine(CheckObstacles());
            anim.SetInteger("bihaviour", 3);
            SetTarget();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void SetTarget()
    {
        // The target lies 40 to 100 units ahead of the door and up to 100 units to either side.
        Vector3 f = PlayerCar.Instance.doorPos.forward * UnityEngine.Random.Range(40, 100);
        Vector3 r = PlayerCar.Instance.doorPos.right * UnityEngine.Random.Range(-100, 100);
        target = PlayerCar.Instance.doorPos.position + f + r;
    }
}
