/*
 * Drives the tunnel runner's steering, forward speed and obstacle hits. Input is sampled each
 * frame in Update, and FixedUpdate consumes the latest value. FixedUpdate turns the parent
 * transform so the player circles the tunnel axis, then ramps acceleration. It sphere-casts ahead
 * and sends the first hit to a pickup, an interactable, or a damage chain. The use-flags for the
 * four ball types, and the gravity flag, are public and set from outside this class. They change
 * speed, steering, vertical movement and damage handling while they are true.
 */
using UnityEngine;

namespace VelnoLia.TunnelRush
{
    public class PlayerControl : MonoBehaviour
    {
        /// <summary>
        /// When true and no other hit branch applies, an obstacle hit does nothing.
        /// </summary>
        public bool isInvincible;

        /// <summary>
        /// Flips the steering direction and selects the vertical range used by moveBallControl.
        /// </summary>
        private bool insideTunnel = true;

        /// <summary>
        /// Layer index looked up in Start; compared against hit colliders' layers.
        /// </summary>
        private int interactLayer;

        /// <summary>
        /// Parent transform; steering rotates this, not the player, so Start must run before Reset.
        /// </summary>
        private Transform root;

        /// <summary>
        /// Once set, Speed and SteerSpeed return 0 and FixedUpdate stops until Reset or Revive.
        /// </summary>
        private bool crashed;

        /// <summary>
        /// Seconds of grace left after a hit; counts down in FixedUpdate.
        /// </summary>
        private float invincibleTimer;

        /// <summary>
        /// Spare hits; each obstacle hit uses one before any other branch is checked.
        /// </summary>
        private int numLives;

        /// <summary>
        /// Written each frame by Update and read on the next physics step.
        /// </summary>
        private float currentSteer;

        /// <summary>
        /// 魔术球使用标记
        /// </summary>
        public bool acBallUsingFlag = false;

        /// <summary>
        /// 速力球使用标记
        /// </summary>
        public bool reBallUsingFlag = false;

        /// <summary>
        /// 无敌球使用标记
        /// </summary>
        public bool spBallUsingFlag = false;

        /// <summary>
        /// 移动球使用标记
        /// </summary>
        public bool movBallUsingFlag = false;

        /// <summary>
        /// 重力逆反开启标记
        /// </summary>
        public bool GravityOpenFlag = false;

        /// <summary>
        /// Chooses how GetSteerInput and moveBallGetInputY read mobile input.
        /// </summary>
        public enum MobileInputMode
        {
            Touch,
            Accelerometer
        }//MobileInputMode

        [Tooltip("Starting speed of the player")]
        public float baseSpeed = 60.0f;

        public float baseSteerSpeed = 80.0f;

        /// <summary>
        /// Seconds for acceleration to climb by 1, e.g. from 0.5 after Reset to 1 takes 2.5 s at
        /// the default 5.
        /// </summary>
        public float accelTime = 5.0f;

        [Header("Collision")]
        public float collisionRadius = 0.5f;

        [Header("Mobile Options")]
        [Tooltip("What input method to use on mobile devices")]
        public MobileInputMode inputMode = MobileInputMode.Accelerometer;

        public float accelerometerSensitivity = 0.25f;

        /// <summary>
        /// Ramp factor, normally at most 1; the magic-ball flag can push it to 1.5.
        /// </summary>
        public float acceleration = 1.0f;

        private float speedMultiplier = 1.0f;

        public bool InsideTunnel
        {
            get { return insideTunnel; }
            set { insideTunnel = value; }
        }//InsideTunnel

        public float Speed
        {
            get
            {
                if (crashed)
                {
                    return 0f;
                }//if

                // Example: acceleration 1, multiplier 1, baseSpeed 60 gives 60, then noise adds up
                // to about ±2.
                float speed = acceleration * speedMultiplier * baseSpeed;
                // Perlin noise in roughly [0,1] is mapped to [-1,1] and scaled by 2, so speed
                // wobbles slightly over time.
                speed += 2f * (2f * Mathf.PerlinNoise(Time.time, 0f) - 1f);
                return speed;
            }
        }//Speed

        public float SteerSpeed
        {
            get
            {
                if (crashed)
                {
                    return 0f;
                }//if

                float steerSpeed = acceleration * speedMultiplier * baseSteerSpeed;
                return steerSpeed;
            }
        }//SteerSpeed

        public float SpeedMultiplier
        {
            get
            {
                return speedMultiplier;
            }
            set
            {
                // Capped at 2 with no lower bound.
                speedMultiplier = Mathf.Min(2f, value);
            }
        }//SpeedMultiplier

        private void Start()
        {
            root = transform.parent;

            interactLayer = LayerMask.NameToLayer("Interactable");
        }//Start

        /// <summary>
        /// Full restart: slower start (0.5), multiplier cleared, back inside, and the tunnel
        /// rotation zeroed.
        /// </summary>
        public void Reset()
        {
            crashed = false;
            acceleration = 0.5f;
            speedMultiplier = 1.0f;
            InsideTunnel = true;
            root.rotation = Quaternion.identity;
        }//Reset()

        /// <summary>
        /// Keeps rotation and multiplier and restarts at 0.75 with 2 s of grace.
        /// </summary>
        public void Revive()
        {
            crashed = false;
            acceleration = 0.75f;
            invincibleTimer = 2f;
        }//Revive()

        private float GetSteerInput()
        {
            if (Application.isMobilePlatform)
            {
                if (inputMode == MobileInputMode.Touch)
                {
                    // With gravity flipped, touch mode also steers by tilt.
                    if (GravityOpenFlag) {
                        return accelerometerSensitivity * Input.acceleration.x;
                    } else {
                        if (Input.touchCount > 0)
                        {
                            // Left half of the screen steers -1 and the right half +1.
                            return (Input.GetTouch(0).position.x < 0.5f * Screen.width) ? -1.0f : 1.0f;
                        }
                        else
                        {
                            return 0f;
                        }
                    }
                    
                }
                else
                {
                    return accelerometerSensitivity * Input.acceleration.x;
                }
            }//if

            // Desktop and editor fall back to the Horizontal axis.
            return Input.GetAxis("Horizontal");
        }//GetSteerInput

        private void Update()
        {
            currentSteer = GetSteerInput();
        }//Update

        private void FixedUpdate()
        {
            if (crashed || GameManager.CurrentState == GameManager.GameState.Paused)
            {
                return;
            }//if

            if (movBallUsingFlag) {
                moveBallControl();
            }

            // With the magic ball, clamping then multiplying holds acceleration at 1.5 each step.
            // With the speed ball, 1 becomes 0.99 and is clamped back to 1 on the next step.
            acceleration = Mathf.Min(1f, acceleration + Time.deltaTime / accelTime);
            if (acBallUsingFlag) acceleration *= 1.5f;  //魔术球加速
            if (reBallUsingFlag) acceleration *= 0.99f;   //速力球减速
            if (invincibleTimer > 0f)
            {
                invincibleTimer -= Time.deltaTime;
            }//if

            float dt = currentSteer * Time.deltaTime;
            // Mirrors steering when outside the tunnel wall.
            if (!insideTunnel)
            {
                dt = -dt;
            }//if
            
            // Example: SteerSpeed 80, halved to 40 by gravity, then 140 if skill 2 is running.
            float rot_speed = SteerSpeed;
            if (GravityOpenFlag) {
                rot_speed *= 0.5f;
            }
            if (SkillView.instance.Skill2Running) {
                rot_speed += 100f;
            }
            root.Rotate(Vector3.forward, dt * rot_speed, Space.Self);

            // Looks ahead 1.25 times this step's travel.
            float dx = 1.25f * Speed * Time.deltaTime;
            // Starts one radius behind the player and extends one radius past it, so objects
            // already overlapping are still found.
            if (Physics.SphereCast(transform.position - collisionRadius * Vector3.forward, collisionRadius, Vector3.forward, out var hitInfo, dx + 2f * collisionRadius))
            {
                // Ball and crystal pickups trigger their effect and end the step.
                if (hitInfo.collider.gameObject.tag == "ball" && hitInfo.collider.gameObject.GetComponent<BallObject>()) {
                    hitInfo.collider.gameObject.GetComponent<BallObject>().makeEffect();
                    return;
                } else if (hitInfo.collider.gameObject.tag == "crystal" && hitInfo.collider.gameObject.GetComponent<CrystalObj>()) {
                    hitInfo.collider.gameObject.GetComponent<CrystalObj>().MakeEffect();
                    return;
                } else if (hitInfo.collider.gameObject.layer == interactLayer)
                {
                    // The Interactable may sit on a parent of the hit collider.
                    Interactable interactable = hitInfo.collider.gameObject.GetComponentInParent<Interactable>();
                    if (interactable != null)
                    {
                        interactable.OnCollected();
                    }
                }
                else if (numLives > 0)
                {
                    // Uses a spare life: slows to 0.3, grants 2 s of grace, shakes the camera and
                    // flashes.
                    acceleration = 0.3f;
                    numLives--;
                    invincibleTimer = 2f;
                    Camera.main.SendMessage("Shake", 0.7f, SendMessageOptions.DontRequireReceiver);
                    GameManager.FlashScreen(0.5f);
                    //Unbeated 成就
                    GameObject.Find("Unbeated").GetComponent<Achievement>().AddStoreData(1);
                }
                else if (invincibleTimer > 0f)
                {
                    // Within grace time a hit only gives light feedback.
                    Camera.main.SendMessage("Shake", 0.2f, SendMessageOptions.DontRequireReceiver);
                    GameManager.FlashScreen(0.5f);
                }//if
                 //無敵球使用中および無敵モード時の判定
                else if (isInvincible == false)
                {
                    // The invincible ball skips all crash handling, including effects.
                    if (spBallUsingFlag) { 
                        return; 
                    }

                    SoundManager.PlaySfx("Explosion");
                    Camera.main.SendMessage("Shake", 0.5f, SendMessageOptions.DontRequireReceiver);
                    GameManager.FlashScreen(2f);

                    if (GameObject.Find("GameManager").GetComponent<GameManager>().FlagInsCrystal || GameObject.Find("GameManager").GetComponent<GameManager>().FlagItemsInBag) {
                        // In the bonus level a hit costs 2.5 s of bonus time instead of ending the
                        // run, and gives 2 s of grace so the same hit is counted once.
                        GameObject.Find("GameManager").GetComponent<GameManager>().TimerForBonusLevel -= 2.5f;
                        invincibleTimer = 2f;
                        // 未败挑战
                        GameObject.Find("Unbeated").GetComponent<Achievement>().AddStoreData(1);
                        return;
                    } 
                    else if (SkillView.instance.Skill0Active) {
                        GameObject.Find("InfoPopup").GetComponent<InfoPopup>().ShowMessage(LanguageManager.Trigger + " " + LanguageManager.skill_names[0], 2f, 0.3f);
                        invincibleTimer = 2f;
                        SkillView.instance.Skill0Active = false;
                        SkillView.instance.SkillEffectShowAnim(SkillView.instance.ActiveColors[0]);
                        // 未败挑战
                        GameObject.Find("Unbeated").GetComponent<Achievement>().AddStoreData(1);
                        return;
                    } else { 
                        // 未败挑战
                        GameObject.Find("Unbeated").GetComponent<Achievement>().AddStoreData(1);
                        // No protection is left, so the run stops and the game manager's continue
                        // flow takes over.
                        crashed = true;
                        GameManager.OnGameContinue();
                    }
                }
            }//if
        }//FixedUpdate

        // 移动球控制柱体 上下移动位置
        void moveBallControl() {
            // Inside, y stays between about -8 and -1 at 15 units per second.
            if (insideTunnel) {             // 内部
                if(moveBallGetInputY() < 0f) {
                    if (transform.localPosition.y > -8.0f) {
                        transform.localPosition -= 15f * Vector3.up * Time.deltaTime;
                    }
                } else if (moveBallGetInputY() > 0f) {
                    if (transform.localPosition.y < -1f) {
                        transform.localPosition += 15f * Vector3.up * Time.deltaTime;
                    } 
                }
                if(moveBallGetInputY() > 0f) {
                    // Holding up while above 10 (for example after switching from the outside
                    // range) jumps to (0,-8,0), also zeroing x and z.
                    if (transform.localPosition.y > 10f) {
                        transform.localPosition = new Vector3(0f, -8f, 0f) ;
                    } 
                }
            } else {                        // 外部
                if(moveBallGetInputY() < 0f) {
                    // Outside, y stays between about 12 and 14.
                    if (transform.localPosition.y > 12f) {
                        transform.localPosition -= 15f * Vector3.up * Time.deltaTime;
                    } 
                } else if (moveBallGetInputY() > 0f) {
                    if (transform.localPosition.y < 14f) {
                        transform.localPosition += 15f * Vector3.up * Time.deltaTime;
                    } 
                }
            }
        }

        float moveBallGetInputY()
        {
            if (Application.isMobilePlatform)
            {
                if (inputMode == MobileInputMode.Touch)
                {
                    if (Input.touchCount > 0)
                    {
                        // Touch in the lower half of the screen (y starts at the bottom) returns
                        // -1, and the upper half returns +1.
                        return (Input.GetTouch(0).position.y < 0.5f * Screen.height) ? -1.0f : 1.0f;
                    }
                    else
                    {
                        return 0f;
                    }
                }
                else
                {
                    // Accelerometer mode uses tilt, ignoring the gravity flag.
                    return accelerometerSensitivity * Input.acceleration.y;
                }
            }//if

            // Desktop uses the Vertical axis.
            return Input.GetAxis("Vertical");
        }//moveBallGetInputY

    }//PlayerControl
}//namespace
