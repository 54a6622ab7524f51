/*
 * Runs the driving scene. On wake it shows the chosen car from GlobalObserver and points the
 * follow camera at it. Start collects the on-screen controls and restores the saved control mode,
 * then setCar builds the cockpit gauges and starts the engine. Button handlers only set flags such
 * as gas, brake, reverse, left and right. FixedUpdate turns those flags into a normalized speed
 * and steering value for CarController.Move, and it also rights the car if it stays tipped over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;

public class MainController : MonoBehaviour
{
    public CameraFolowTarger cameraFollow;
    public GameObject cameraIn;
    public GameObject map1;

    public System.Collections.Generic.List<CarController> Cars;

    [HideInInspector]
    public int choose { get { return GlobalObserver.inst.bearNumber; } }
    /// <summary>
    /// Indexes Cars by the stored car number, so that number must be a valid index into the list.
    /// </summary>
    public CarController car { get { return Cars[GlobalObserver.inst.carNumber]; } }

    /// <summary>
    /// Holds the interior dashboard for the current car. It is null until setCar runs, and
    /// rotateArrows reads it.
    /// </summary>
    Car.Cabin currentCar;

    private UnityEngine.UI.Image buttonEngine;
    private UnityEngine.UI.Image buttonWheel;
    private UnityEngine.UI.Image buttonAcc;
    private UnityEngine.UI.Image buttonArrow;
    private UnityEngine.UI.Image buttonLever;

    private GameObject iconSteer;
    private GameObject iconWheel;

    [HideInInspector]
    public bool engineOn;

    private bool reverse;
    private bool brake;
    private bool gas;
    private bool left;
    private bool right;

    public Sprite engineOnSprite;
    public Sprite engineOffSprite;
    public Sprite wheelOnSprite;
    public Sprite wheelOffSprite;
    public Sprite accOnSprite;
    public Sprite accOffSprite;
    public Sprite arrowOnSprite;
    public Sprite arrowOffSprite;

    bool isStarted;

    public static MainController  instance;

    public bool isPositionBad;
    public bool isDateSetUp;
    public DateTime DateTimeFix;
    public bool isLight;


    /// <summary>
    /// Non-null only while the engine start delay is running. This keeps repeated presses from
    /// starting a second start.
    /// </summary>
    IEnumerator startEngineCor;

    void Awake()
    {
        instance = this;
        AdMobController.Instance.SceneLoading();
        map1.SetActive(true);
        cameraFollow.target = car.gameObject.transform;
    }

    /// <summary>
    /// Counts as tipped when pitch or roll is more than 15 degrees away from level (Unity reports
    /// angles in 0 to 360) or when the car falls below y = -3. The first bad frame records the
    /// time. If the car is still bad more than checkCarTimeInSeconds later, it is set level at y =
    /// 1. Any good frame clears the timer.
    /// </summary>
    void checkPosition()
    {
        Transform carPos = car.gameObject.transform;
        Vector3 carPosEuler = carPos.eulerAngles;
        if ((carPosEuler.x > 15 && carPosEuler.x < 345)||(carPosEuler.z > 15 && carPosEuler.z < 345)||carPos.position.y < -3)
        {
            isPositionBad = true;
            if (!isDateSetUp)
            {
                isDateSetUp = true;
                DateTimeFix = System.DateTime.Now;
            }
            else if (isDateSetUp)
            {
                if ((System.DateTime.Now - DateTimeFix).TotalSeconds > checkCarTimeInSeconds)
                {
                    carPos.eulerAngles = new Vector3(0, 0, 0);
                    carPos.position = new Vector3(carPos.position.x, 1, carPos.position.z);
                    isPositionBad = false;
                    isDateSetUp = false;
                }
            }
        }
        else
        {
            isPositionBad = false;
            isDateSetUp = false;
        }
    }


    void Start()
    {
        SoundController.Instance.Play("ambient", true);
        buttonEngine = ScreenController.instance.gameMenu.getChildGameObject("engine").GetComponent<UnityEngine.UI.Image>();
        buttonWheel = ScreenController.instance.gameMenu.getChildGameObject("icon_wheel").GetComponent<UnityEngine.UI.Image>();
        buttonAcc = ScreenController.instance.gameMenu.getChildGameObject("icon_acc").GetComponent<UnityEngine.UI.Image>();
        buttonArrow = ScreenController.instance.gameMenu.getChildGameObject("icon_arrows").GetComponent<UnityEngine.UI.Image>();
        buttonLever = ScreenController.instance.gameMenu.getChildGameObject("lever").GetComponent<UnityEngine.UI.Image>();
        iconSteer = ScreenController.instance.gameMenu.getChildGameObject("icons_steer");
        iconWheel = ScreenController.instance.gameMenu.getChildGameObject("wheel");
        iconWheel.SetActive(false);
        iconSteer.SetActive(false);
        // A missing drivetype key reads as 0. In that case it is stored as 3 and the field keeps
        // its default, Arrows. Values 1 to 3 map to wheel, tilt and arrows.
        if(PlayerPrefs.GetInt("drivetype") == 0)
        {
            PlayerPrefs.SetInt("drivetype", 3);
        }
        else
        {
            switch (PlayerPrefs.GetInt("drivetype"))
            {
                case 1:
                    driveType = Enums.DriveType.Wheel;
                    break;
                case 2:
                    driveType = Enums.DriveType.Acc;
                    break;
                case 3:
                    driveType = Enums.DriveType.Arrows;
                    break;
            }
        }
        // This runs after the UI references above are filled, because setCar, ChangeType and
        // rotateArrows use them.
        setCar(); 
    }

    /// <summary>
    /// Shows the car and finds this car's dashboard under "cabin" plus the car number. It hides the
    /// dashboard, re-applies the drive mode and puts the gear in D. CheckEnngine is called last:
    /// engineOn was just set false, so the call starts the engine.
    /// </summary>
    public void setCar()
    {
        car.gameObject.SetActive(true);
        currentCar = new Car.Cabin();
        currentCar.cabin = GetComponent<ScreenController>().gameMenu.getChildGameObject("cabin" + GlobalObserver.inst.carNumber);
        currentCar.cabin.SetActive(false);
        currentCar.speedArrow = currentCar.cabin.getChildGameObject("speed_arrow");
        currentCar.tahoArrow = currentCar.cabin.getChildGameObject("taho_arrow");
        currentCar.wheel = currentCar.cabin.getChildGameObject("wheel_inner");
        // Sets the gauges before the first FixedUpdate, which only updates them while driving.
        rotateArrows();
        GetComponent<ScreenController>().showScreen(Enums.ScreenState.GameScreen);
        engineOn = false;
        reverse = false;
        switch (driveType)
        {
            case Enums.DriveType.Acc:
                ChangeType(2);
                break;
            case Enums.DriveType.Arrows:
                ChangeType(3);
                break;
            case Enums.DriveType.Wheel:
                ChangeType(1);
                break;
        }
        buttonLever.GetComponent<leverHandler>().SetUp(LiverStatus.Liver_D);

        GetComponent<Camera>().enabled = true;
        cameraIn.SetActive(false);
        cameraFollow.turnSpeed = 100;
        cameraFollow.moveSpeed = 100;
        CheckEnngine();
        isStarted = true;
    }

    public void StopDown()
    {
        SoundController.Instance.Play("pedal", false);
        brake = true;
        // The brake sound plays only when the engine is running and the car moves faster than 1
        // unit.
        if (engineOn && System.Math.Abs(car.CurrentSpeed) > 1)
        {
            SoundController.Instance.Play("brake", false);
        }
        car.StopLightHandl(true);
    }

    public void StopUp()
    {
        SoundController.Instance.Play("pedal", false);
        brake = false;
        car.StopLightHandl(false);
    }

    /// <summary>
    /// Toggles the engine. Turning it off plays the stop sound at once and zeroes speed and
    /// steering. Turning it on starts a 2-second coroutine, and the sprite shows "on" right away.
    /// Presses during that delay do nothing.
    /// </summary>
    public void CheckEnngine()
    {
        if (engineOn)
        {
            SoundController.Instance.Play("stop", false);
            buttonEngine.sprite = engineOffSprite;
            engineOn = false;
            speed = 0;
            direction = 0;
        }
        else
        {
            if (startEngineCor == null)
            {
                SoundController.Instance.Play("start", false);
                startEngineCor = startEngine(2);
                StartCoroutine(startEngineCor);
                buttonEngine.sprite = engineOnSprite;
            }
        }
    }

    IEnumerator startEngine(float time)
    {
        yield return new WaitForSeconds(time);
        engineOn = true;
        startEngineCor = null;
        // The camera speeds depend on the view: 100/100 inside the cabin and 7/60 outside, the
        // same values ChangeCam uses.
        if (currentCar.cabin.activeSelf)
        {
            cameraFollow.turnSpeed = 100;
            cameraFollow.moveSpeed = 100;
        }
        else
        {
            cameraFollow.turnSpeed = 7;
            cameraFollow.moveSpeed = 60;
        }
    } 

    /// <summary>
    /// Flips between D and R. Leaving R plays the D sound twice, because of the unconditional call
    /// above.
    /// </summary>
    public void CheckLever()
    {
        SoundController.Instance.Play("transmission_d", false);
        if (reverse)
        {
            SoundController.Instance.Play("transmission_d", false);
            buttonLever.GetComponent<leverHandler>().SetUp(LiverStatus.Liver_D);
            reverse = false;
        }
        else
        {
            SoundController.Instance.Play("transmission_r", false);
            reverse = true;
            buttonLever.GetComponent<leverHandler>().SetUp(LiverStatus.Liver_R);
        }
    }

    public void GasDown()
    {
        SoundController.Instance.Play("pedal", false);
        gas = true;
    }

    public void GasUp()
    {
        SoundController.Instance.Play("pedal", false);
        gas = false;
    }

    public void LeftDown()
    {
        left = true;

    }
    public void LeftUp()
    {
        left = false;
    }

    public void RightDown()
    {
        right = true;
    }
    public void RightUp()
    {
        right = false;
    }

    /// <summary>
    /// speedConst is the rate per second for the normalized speed. Gas takes about 1/0.3 ≈ 3.3 s to
    /// go from 0 to full, and steering moves 4 times faster.
    /// </summary>
    public float speedConst = 0.3f;
    /// <summary>
    /// The throttle sent to Move. It is kept in 0..1 when going forward and in -1..0 in reverse,
    /// except while braking, as noted below.
    /// </summary>
    float speed;
    float direction;
    Enums.DriveType driveType = Enums.DriveType.Arrows;

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GetComponent<ScreenController>().Back();
        }
    }

    public float checkCarTimeInSeconds = 4;

    /// <summary>
    /// checkPosition runs before the started check, so tip recovery works even before setCar. With
    /// the engine off, the car still gets Move calls with the last speed and steering values, which
    /// CheckEnngine zeroes when it shuts off.
    /// </summary>
    void FixedUpdate()
    {
        checkPosition();
        if (!isStarted)
            return;
        if (!engineOn)
        {
            if (car.gameObject.activeSelf)
                car.Move(direction, speed);
            return;
        }
        // The reverse lights and sound follow gas in R, not the car's actual motion.
        if (reverse && gas)
        {
            car.Backlighthandl(true);
            SoundController.Instance.PlayNotPlaying("reverse", true);
        }
        else
        {
            car.Backlighthandl(false);
            SoundController.Instance.Stop("reverse");
        }

        // With no input, speed falls at 2 times the rate. Example: 0.6 per second at speedConst
        // 0.3, so full speed drops to 0 in about 1.7 s.
        if (!reverse)
        {
            if (gas && engineOn)
            {
                speed += Time.deltaTime * speedConst;
                speed = Mathf.Clamp01(speed);
            }
            else if (brake)
            {
                // Braking forward subtracts 5 times the rate, and the value is clamped only once
                // the car's real speed is 0 or less. Until then the value can go below 0 and act
                // as a reverse push.
                speed -= Time.deltaTime * speedConst * 5f;
                if (car.CurrentSpeed <= 0)
                {
                    speed = Mathf.Clamp01(speed);
                }
            }
            else
            {
                speed -= Time.deltaTime * speedConst * 2f;
                speed = Mathf.Clamp01(speed);
            }
        }
        else
        {
            // In R the value is the mirror image, clamped to -1..0. Moving the lever while speed
            // is positive snaps it to 0 on the next gas or coasting step.
            if (gas && engineOn)
            {
                speed -= Time.deltaTime * speedConst;
                speed = Mathf.Clamp(speed, -1f, 0);
            }
            else if (brake)
            {
                speed += Time.deltaTime * speedConst * 5f;
                // Reverse braking sets the value to 0 as soon as the car's real speed is no longer
                // negative.
                if (car.CurrentSpeed >= 0)
                {
                    speed = 0;
                }
            }
            else
            {
                speed += Time.deltaTime * speedConst * 2f;
                speed = Mathf.Clamp(speed, -1f, 0);
            }
        }
     

        switch (driveType)
        {
            case Enums.DriveType.Acc:
                // Tilt steering is the device's sideways acceleration times 2. It isn't clamped
                // here, so a hard tilt can pass more than ±1.
                direction = Input.acceleration.x * 2;
                break;
            case Enums.DriveType.Arrows:
                // Arrow steering ramps at 1.2 per second (0.3 × 4). Clamping to -1..0 means
                // pressing left while steering right jumps straight to 0 first. Releasing both
                // keys eases back to 0 from either side.
                if (left)
                {
                    direction -= Time.deltaTime * speedConst * 4;
                    direction = Mathf.Clamp(direction, -1, 0);
                }
                else if (right)
                {
                    direction += Time.deltaTime * speedConst * 4;
                    direction = Mathf.Clamp01(direction);
                }
                else
                {
                    if (direction > 0)
                    {
                        direction -= Time.deltaTime * speedConst * 4;
                        direction = Mathf.Clamp01(direction);
                    }
                    else
                    {
                        direction += Time.deltaTime * speedConst * 4;
                        direction = Mathf.Clamp(direction, -1, 0);
                    }
                   
                }
                break;
            case Enums.DriveType.Wheel:
                direction = iconWheel.GetComponent<Wheel>().GetRotationNorm();
                break;
        }
        // In the editor, keyboard axes replace the touch steering. They replace speed only while
        // the engine is on.
        if (Application.isEditor)
        {
            direction = Input.GetAxis("Horizontal");
            if (engineOn)
            {
                speed = Input.GetAxis("Vertical");
            }
        }
        car.Move(direction, speed);
        if (currentCar != null)
        {
            rotateArrows();
        }
    }

    /// <summary>
    /// The gauge angles come from 150 degrees, the rest position. Example: a car speed of 20 gives
    /// 150 − 100 = 50 degrees, and a RevsFactor of 0.5 gives 150 − 100 = 50 degrees. The wheel
    /// turns −180 degrees at full right steering.
    /// </summary>
    void rotateArrows()
    {
        int speedArrowConst = 150;
        int tahoArrowConst = 150;
        if (currentCar.speedArrow != null)
            currentCar.speedArrow.transform.rotation = Quaternion.Euler(0, 0, speedArrowConst - Mathf.Abs(car.CurrentSpeed) * 5);
        if (currentCar.tahoArrow != null)
            currentCar.tahoArrow.transform.rotation = Quaternion.Euler(0, 0, tahoArrowConst - car.RevsFactor * 200);
        if (currentCar.wheel != null)
            currentCar.wheel.transform.rotation = Quaternion.Euler(0, 0, -direction * 180);
    }

    public void beepButton()
    {
        SoundController.Instance.Play("horn", false);
    }

    /// <summary>
    /// Zeroes the inputs and resets the car's position if it is showing, then hides the car. It
    /// stops all sounds, cancels the engine start and hides the cabin. It uses rotateArrows to
    /// return the gauges to rest before hiding the cabin.
    /// </summary>
    public void Reset()
    {
        direction = 0;
        speed = 0;
        if (car.gameObject.activeSelf)
        {
            car.GetComponent<ResetPosition>().Reset();
        }
        car.gameObject.SetActive(false);
        SoundController.Instance.AllStop();
        engineOn = false;
        if (currentCar != null)
        {
            rotateArrows();
            currentCar.cabin.SetActive(false);
        }
        SoundManager.instance.StopAll();
        if (startEngineCor != null)
            StopCoroutine(startEngineCor);
        startEngineCor = null;
        StopAllCoroutines();
    }

    /// <summary>
    /// Switches between the cabin view, with the main camera off and the car body hidden, and the
    /// follow view, with the slower 7/60 camera speeds.
    /// </summary>
    public void ChangeCam()
    {
        SoundController.Instance.Play("click", false);
        if (!currentCar.cabin.activeSelf)
        {
            currentCar.cabin.SetActive(true);
            GetComponent<Camera>().enabled = false;
            cameraFollow.turnSpeed = 100;
            cameraFollow.moveSpeed = 100;
            cameraIn.SetActive(true);
            car.gameObject.getChildGameObject("car_body").SetActive(false);
        }
        else
        {
            currentCar.cabin.SetActive(false);
            GetComponent<Camera>().enabled = true;
            cameraIn.SetActive(false);
            cameraFollow.turnSpeed = 7;
            cameraFollow.moveSpeed = 60;
            car.gameObject.getChildGameObject("car_body").SetActive(true);
        }

    }

    /// <summary>
    /// Turns every control icon off, then turns on the one for the mode: 1 wheel, 2 tilt, 3 arrows.
    /// It also zeroes speed and steering and saves the choice. Any other value leaves all icons off
    /// and the mode unchanged.
    /// </summary>
    public void ChangeType(int i)
    {
        buttonWheel.sprite = wheelOffSprite;
        buttonAcc.sprite = accOffSprite;
        buttonArrow.sprite = arrowOffSprite;
        iconWheel.SetActive(false);
        iconSteer.SetActive(false);
        SoundController.Instance.Play("click", false);
        speed = 0;
        direction = 0;
        PlayerPrefs.SetInt("drivetype", i);
        switch (i)
        {
            case 1:
                iconWheel.SetActive(true);
                buttonWheel.sprite = wheelOnSprite;
                driveType = Enums.DriveType.Wheel;
                break;
            case 2:
                buttonAcc.sprite = accOnSprite;
                driveType = Enums.DriveType.Acc;
                break;
            case 3:
                iconSteer.SetActive(true);
                buttonArrow.sprite = arrowOnSprite;
                driveType = Enums.DriveType.Arrows;
                break;
        }
    }

}
