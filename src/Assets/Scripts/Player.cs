/*
 * Controls the climber, which clings to the side of a rocket and jumps between rockets.
 * FixedUpdate reads a press each physics step. On a rocket, holding charges a jump and releasing
 * launches it, while a short tap switches sides. In the air, a release after a fresh press spends
 * oxygen on an air jump. Detector callbacks and the CurrentRocket setter attach and detach the
 * body, change gravity and may launch a pending jump. Subclasses override ReadButtonPress to
 * supply presses.
 */
using UnityEngine;

public class Player : DetectorListener {

    public Constants constants;
    public bool isHuman = true;
    public Arrow arrow;
    Rocket currentRocket;
    public OxygenDisplay oxygenDisplay;

    protected Rigidbody2D r;
    private SpriteRenderer s;

    protected float jumpForce;
    protected float jumpHeld; // In seconds
    protected bool jumping;
    protected Vector3 initialScale;
    protected bool dead;
    protected bool releasedPress;
    public float oxygen;

    protected GameController g;

    public virtual void Awake() {
        r = GetComponent<Rigidbody2D>();
        s = transform.Find("PlayerSprite").GetComponent<SpriteRenderer>();
        initialScale = transform.localScale;
    }

    public virtual void Start() {
        RefreshColor();
        g = FindObjectOfType<GameController>();
    }

    public virtual void Update() {
        if (oxygenDisplay != null) {
            oxygenDisplay.Value = oxygen;
        }
    }

    public virtual bool ReadButtonPress() {
        return Input.GetKey(KeyCode.Space) || Input.touchCount > 0;
    }

    public virtual void FixedUpdate() {
        // Input
        if (dead) return;

        bool pressed = ReadButtonPress();
        // 1 means the body is right of the rocket, -1 means left, and 0 means there is no rocket.
        int directionTo = GetDirectionToRocket();

        // Handle jumps
        if (IsOnRocket) {
            if (pressed) {
                jumpHeld += Time.fixedDeltaTime;
                // The first held step sets the initial force, and later steps add 230 per second
                // with the defaults. The cap is checked before adding, so the force can pass
                // JUMP_MAX_FORCE by one step's gain.
                if (jumpForce == 0) {
                    jumpForce = constants.JUMP_INITIAL_FORCE;
                } else if (jumpForce < constants.JUMP_MAX_FORCE) {
                    jumpForce += constants.JumpForcePerSecond * Time.fixedDeltaTime;
                    if (jumpHeld > constants.JUMP_MIN_DELAY) {
                        arrow.Hold(directionTo == -1, Time.fixedDeltaTime);
                    }
                }
            } else {
                // A hold longer than JUMP_MIN_DELAY launches a jump. A shorter tap that still
                // started a charge moves the body to the rocket's opposite side and drops the
                // charge.
                if (jumpHeld > constants.JUMP_MIN_DELAY) {
                    Jump();
                } else if (jumpForce > 0) {
                    Stick(-directionTo);
                    jumpForce = 0;
                }
                jumpHeld = 0;
                releasedPress = true;
            }
        } else {
            if (pressed) {
                // releasedPress is cleared when leaving a rocket, so a press still held from the
                // rocket does not count until it is released and pressed again.
                if (releasedPress) {
                    jumpHeld += Time.fixedDeltaTime;
                }
            } else {
                // An air jump costs AIR_JUMP_COST of oxygen. When oxygen is short, the jump is
                // skipped and the press is lost.
                if (jumpHeld > 0 && oxygen >= constants.AIR_JUMP_COST) {
                    oxygen = oxygen - constants.AIR_JUMP_COST;
                    AirJump();
                }
                jumpHeld = 0;
                releasedPress = true;
            }
        }

        // Force sticking
        if (IsOnRocket && !jumping) {
            Stick(GetDirectionToRocket());
        }
    }

    private void Jump() {
        int directionTo = GetDirectionToRocket();
        arrow.Release();
        jumping = true;
        r.velocity = Vector2.zero;
        // Pushes away from the rocket, with the vertical part scaled by JUMP_VERTICAL_MULT.
        // Velocity is zeroed first so the result does not depend on prior motion.
        r.AddForce(new Vector2(directionTo * jumpForce, jumpForce * constants.JUMP_VERTICAL_MULT));
        jumpForce = 0;
        jumpHeld = 0;
    }

    private void AirJump() {
        // Pushes against the current horizontal motion; with the defaults that is 320 sideways and
        // 160 up. Zero horizontal velocity counts as leftward, so it gives a rightward push.
        int directionTo = r.velocity.x > 0 ? 1 : -1;
        r.velocity = Vector2.zero;
        r.AddForce(new Vector2(-directionTo * constants.AIR_JUMP_FORCE * constants.AIR_JUMP_HORIZONTAL_MULT, constants.AIR_JUMP_FORCE));
        jumpForce = 0;
        jumpHeld = 0;
    }

    private void Stick(int direction) {
        // Direction 1 places the body PLAYER_WIDTH right of the rocket's RightX; direction -1
        // places it the same distance left of LeftX.
        float x = (direction > 0 ? CurrentRocket.RightX : CurrentRocket.LeftX) + direction * constants.PLAYER_WIDTH;
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
        r.velocity = new Vector2(0, CurrentRocket.isStatic ? 0 : (CurrentRocket.VerticalSpeed + constants.AbsSlidingSpeed));
    }

    internal void Kill() {
        dead = true;
        CurrentRocket = null;
    }

    protected int GetDirectionToRocket() {
        if (CurrentRocket != null) {
            return CurrentRocket.transform.position.x < transform.position.x ? 1 : -1;
        } else {
            return 0;
        }
    }

    public override void OnDetectorEnter(GameObject rocketTrigger) {
        CurrentRocket = rocketTrigger.transform.parent.GetComponent<Rocket>();
    }

    public override void OnDetectorExit(GameObject rocket) {
        CurrentRocket = null;
    }

    public Rocket CurrentRocket {
        get {
            return currentRocket;
        }
        set {
            // Fetched here because the setter can run before Awake assigns it.
            if (r == null) r = GetComponent<Rigidbody2D>();

            // Attaching cancels any jump and, unless the player is dead, stops rotation and motion
            // and turns gravity off.
            if (value != null) {
                jumping = false;
                if (!dead) {
                    transform.rotation = Quaternion.identity;
                    r.velocity = Vector2.zero;
                    r.angularVelocity = 0;
                    r.gravityScale = 0;
                }
            } else {
                // Detaching restores gravity and scale. If a charge past JUMP_MIN_DELAY was in
                // progress, it is launched now, using the old rocket because currentRocket is only
                // replaced afterwards.
                arrow.Release();
                r.gravityScale = constants.GRAVITY_SCALE;
                transform.localScale = initialScale;
                transform.rotation = Quaternion.identity;

                if (!jumping) {
                    if (jumpForce > 0 && jumpHeld > constants.JUMP_MIN_DELAY) {
                        Jump();
                    } else {
                        jumpForce = 0;
                        r.angularVelocity = 0;
                    }
                }

                // Forces a fresh press before an air jump can be charged.
                releasedPress = false;
            }
            currentRocket = value;
            RefreshColor();
        }
    }

    private void RefreshColor() {
        if (s != null) {
            // Full opacity on a rocket and 60% in the air; s is null before Awake.
            s.color = new Color(s.color.r, s.color.g, s.color.b, IsOnRocket ? 1f : 0.6f);
        }
    }

    public bool IsOnRocket {
        get { return currentRocket != null; }
    }
}
