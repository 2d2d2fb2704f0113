/*
 * Drives the player's car as a Rigidbody and moves its orthographic camera, in two modes. On the
 * start page the car circles on its own. After ChangeToPlayScene and CarRun(true), it speeds up
 * every physics step, and holding the mouse button turns it toward the pressed half of the screen
 * while it loses speed. Triggers and collisions send pickups and hazards to Control (coins, cup,
 * game over, win), FxManager and SoundManager. GameStart resets the car and then waits for
 * CarRun(true); CarStop sets isEnd, after which FixedUpdate only slows the car down.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class Player : MonoBehaviour
{
    //<--------car info start--------> 
    public GameObject car;
    public Mesh[] carMeshes;
    public int carIndex;
    //<--------car info end-------->
    public Camera cam;
    public Control control;
    public FxManager fxManager;
    public SoundManager soundManager; 
    /// <summary>
    /// The _01 values drive the automatic circling on the start page. The _02 values drive the
    /// player's run, and friction_02 is also used on the start page.
    /// </summary>
    public float turnSpeed_01 = 5f;
    public float speed_01 = 300f;
    public float turnAcceleration_02 = 0.05f;
    public float turnSpeed_02;
    public float maxTurnSpeed_02;
    /// <summary>
    /// This is the turn rate actually applied while the button is held. It starts at turnSpeed_02
    /// and grows by turnAcceleration_02 each step until it reaches maxTurnSpeed_02. Release of the
    /// button and Init both reset it.
    /// </summary>
    float tempTurnSpeed_02;
    public float friction_02 = 0.98f;
    public float speed_02;
    public float addSpeed_02 = 5f;
    public float subSpeed_02 = 10f;
    public float maxSpeed_02 = 300f;
    public float minSpeed_02 = 80f;
    public ParticleSystem left_trail;
    public ParticleSystem right_trail;
    /// <summary>
    /// runInStartPage stays true until ChangeToPlayScene. While it is true, FixedUpdate circles the
    /// car and OnCollisionEnter ignores every hit.
    /// </summary>
    bool runInStartPage = true,isCameraFollowing = true;
    Rigidbody rb;
    Animator m_animator;
    float zoomSpeed = 0.12f,turnInputValue;
    bool isGo,isEnd,zoomIn,zoomOut,zoomingIn,onSoundDrift;
    /// <summary>
    /// Counts the physics steps the button has been held before the drift sound plays. At a 0.02 s
    /// fixed step, the 51 steps needed take about one second.
    /// </summary>
    int onDriftCount;

    void Start()
    {
        Init();
    }
    public void Init()
    {
        rb = GetComponent<Rigidbody>();
        m_animator = GetComponent<Animator>();
        // Init sets the size to 20; GameStart then zooms in from there toward 13.
        cam.orthographicSize = 20f;
        tempTurnSpeed_02 = turnSpeed_02;
        // Uses the model's currentCar as an index into carMeshes, so it must be within the array's
        // bounds.
        ChangeCar(control.model.currentCar);
    }
    private void FixedUpdate()
    {
        if (isCameraFollowing)
        {
            // Only x and z follow the car; the camera keeps its own height.
            cam.transform.position = new Vector3 (transform.position.x, cam.transform.position.y, transform.position.z);            
        }
        // Each zoom moves the size by 0.12 per physics step. Going from 20 down to 13 takes about
        // 59 steps, and then the flag clears itself.
        if (zoomIn)
        {
            if (cam.orthographicSize > 13f)
            {
                cam.orthographicSize -= zoomSpeed;
            }
            else
            {
                zoomIn = false;
            }
        }
        if (zoomOut)
        {
            if (cam.orthographicSize < 30f)
            {
                cam.orthographicSize += zoomSpeed;
            }
            else
            {
                zoomOut = false;
            }
        }
        // Camera follow and zoom run before this check, so they also work on the start page and
        // after the run ends.
        if (runInStartPage)
        {
            rb.AddForce(transform.forward * speed_01 * Time.deltaTime);
            rb.velocity *= friction_02;
            transform.Rotate(0, turnSpeed_01, 0);
            return;
        }
        if (!isGo)
        {
            return;
        }

        if (isEnd)
        {
            // Removes 3% of the velocity each step, so the car coasts to a halt instead of
            // stopping dead.
            rb.velocity *= 0.97f;
            return;
        }
        MouseControl();

    }
    void MouseControl()
    {
        // The check uses <=, so speed can pass the cap by one step, for example 300 becomes 305.
        // While the button is held, speed gains 5 and loses 10 each step, a net loss of 5, until
        // it falls below 80. After that it swings between about 75 and 85 (80 → 85 → 75 → 80).
        if (speed_02 <= maxSpeed_02)
        {
            speed_02 += addSpeed_02;
        }
        // Time.deltaTime inside FixedUpdate is the fixed step, so the force per step stays
        // constant.
        rb.AddForce(transform.forward * speed_02 * Time.deltaTime);

        if (Input.GetMouseButton(0))
        {
            if (!onSoundDrift)
            {
                onDriftCount++;
                if (onDriftCount > 50)
                {
                    onSoundDrift = true;
                    soundManager.PlaySound("Car_Drift");
                }
            }
            // The turn rate only ramps up while the button stays down. A short tap turns at close
            // to turnSpeed_02.
            if (tempTurnSpeed_02 < maxTurnSpeed_02){
                tempTurnSpeed_02 +=    turnAcceleration_02;
            }
            // Pressing on the right half of the screen gives positive yaw, and the left half gives
            // negative yaw. Both branches also scale velocity by friction_02, for example removing
            // 2% per step at 0.98.
            if (Input.mousePosition.x > Screen.width / 2)
            {
                if (speed_02 >= minSpeed_02)
                {
                    speed_02 -= subSpeed_02;
                }
                rb.velocity *= friction_02;
                transform.Rotate(0, tempTurnSpeed_02, 0);
            }
            else
            {
                if (speed_02 >= minSpeed_02)
                {
                    speed_02 -= subSpeed_02;
                }
                rb.velocity *= friction_02;
                
                transform.Rotate(0, -tempTurnSpeed_02, 0);
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Releasing the button clears the drift counter and the sound flag, so the next hold
            // waits another 50 steps before the drift sound.
            onDriftCount = 0;
            onSoundDrift = false;
            tempTurnSpeed_02 = turnSpeed_02;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // After the run ends, no pickup or hazard is handled. Sea triggers are never destroyed,
        // and Cup reuses the "coin" effect.
        if (isEnd)
        {
            return;
        }
        switch (other.gameObject.tag)
        {
            case "Coin":
                
                Destroy(other.gameObject);
                control.UpdateCoin();
                fxManager.AddEffect("coin", transform.position);
                soundManager.PlaySound("Coin");
                break;
            case "Cup":
                control.model.isGotCup = true;
                Destroy(other.gameObject);
                fxManager.AddEffect("coin", transform.position);
                soundManager.PlaySound("Cup");
                break;
            case "Bomb":
                Destroy(other.gameObject);
                fxManager.AddEffect("explosion", transform.position);
                soundManager.PlaySound("Bomb");
                control.GameOver("Bomb");
                // Pushes the car outward from its own position with force 600 and radius 360.
                rb.AddExplosionForce(600, transform.position, 360);
                break;
            case "Sea":
                soundManager.PlaySound("Water");
                fxManager.AddEffect("water", transform.position);
                control.GameOver("Sea");
                break;
        }
    }
      void OnCollisionEnter(Collision other)
    {
        if (isEnd)
        {
            return;
        }
        // Bumps on the start page never end the game.
        if (runInStartPage)
        {
            return;
        }
        switch (other.gameObject.tag)
        {
            case "Floor":
                break;
            case "Block":
                control.GameOver("Block");
                fxManager.AddEffect("explosion", transform.position);
                soundManager.PlaySound("Hit");
                // Setting isEnd here makes FixedUpdate start damping and makes later hits return
                // early. EndPoint leaves isEnd to whatever GameWin does.
                isEnd = true;
                break;
            case "EndPoint":
                control.GameWin();
                break;
        }
    }
    void OnCollisionExit(Collision other)
    {
        switch (other.gameObject.tag)
        {
            case "Floor":
                break;
        }
    }

    public void ChangeCar(int num)
    {
        car.GetComponent<MeshFilter>().mesh = carMeshes[num];
    }
    public void GameStart()
    {
        Init();
        rb.constraints = RigidbodyConstraints.FreezeRotation;
        rb.velocity = new Vector3(0, 0, 0);
        transform.eulerAngles = new Vector3(0f, 0f, 0f);
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<SphereCollider>().enabled = true;
        isEnd = false;
        isGo = false;
        OnZoom(true);
        isCameraFollowing = true;
        rb.useGravity = true;
       
    }
    /// <summary>
    /// With autoChange set, isZoomIn is ignored and the zoom alternates. While zoomingIn is false,
    /// a call zooms out and sets it to true; the next call zooms in and sets it back to false.
    /// </summary>
    public void OnZoom(bool isZoomIn,bool autoChange = false)
    {
        if (autoChange)
        {
            if (zoomingIn)
            {
                OnZoom(true, false);
                zoomingIn = false;
            }
            else
            {
                OnZoom(false, false);
                zoomingIn = true;
            }
        }
        else
        {
            if (isZoomIn)
            {
                zoomIn = true;
                zoomOut = false;
            }
            else
            {
                zoomIn = false;
                zoomOut = true;
            }
        }
    }
    public void CarRun(bool go)
    {
        isGo = go;
    }
    public void CarStop(bool isDead = false)
    {
        // On death, the constraints are freed so the explosion can tumble the car. One second
        // later, WaitForEnd switches back to the box collider and stops the camera from following.
        // Otherwise the stop sound plays through Control's sound manager.
        isEnd = true;
        if (isDead)
        {
            rb.constraints = RigidbodyConstraints.None;
            rb.AddExplosionForce(400, transform.position, 360);
            StartCoroutine(WaitForEnd(1));
        }
        else
        {
            control.soundManager.PlaySound("Stop");
        }
    }
    IEnumerator WaitForEnd(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GetComponent<BoxCollider>().enabled = true;
        GetComponent<SphereCollider>().enabled = false;
        isCameraFollowing = false;
    }
    public void GetItem(string itemName)
    {
    }

    public void ChangeToPlayScene()
    {
        // This only ends the start-page circling; the car still needs CarRun(true) before it
        // drives.
        runInStartPage = false;
    }
}
