/*
 * Drives a computer-controlled Player by feeding it scripted presses instead of input. Update
 * periodically queues random jumps and sometimes flips. When the body is on the wrong side in an
 * outer lane, it replaces the queue with a flip. Trigger callbacks track the lane, the height
 * zones and the death zone. Whenever the body is free or enters a new lane, it asks that lane for
 * a rocket to cling to, and FixedUpdate teleports it back to its start offset while inside the
 * death zone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIPlayer : Player
{
    Queue<AIMove> moveQueue = new Queue<AIMove>();
    Vector2 nextPress = new Vector2(0, 1f);
    public float slowness;
    float holeSpawnDelay = 0.2f;

    Vector2 jumpLength;

    Vector3 initialPosition;

    public Transform laneA, laneB, laneC;
    RocketLane currentLane;
    bool isTooHigh, isTooLow, mustRespawn;

    float jumpDelay;
    float lastFlipFrame;

    /// <summary>
    /// An empty queue reads as WAIT, so the flip checks treat it as no flip pending.
    /// </summary>
    private AIMove.AIMoveType CurrentMoveType {
        get {
            if (moveQueue.Count == 0) {
                return AIMove.AIMoveType.WAIT;
            } else {
                return moveQueue.Peek().Type;
            }
        }
    }

    /// <summary>
    /// The start offset is stored relative to the GameController so respawns follow it. The object
    /// removes itself unless the controller's debugAIBasedGeneration flag is set.
    /// </summary>
    public override void Awake() {
        base.Awake();

        initialPosition = transform.position - FindObjectOfType<GameController>().transform.position;

        jumpLength = new Vector2(constants.JUMP_MIN_DELAY, constants.JUMP_MIN_DELAY + constants.JUMP_MIX_TO_MAX_SECONDS);

        if (!FindObjectOfType<GameController>().debugAIBasedGeneration) {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The head move is only dequeued when it has finished and another waits behind it. The last
    /// move therefore stays and keeps answering null, which counts as not pressed. Presses are also
    /// suppressed while inside the TooHigh zone.
    /// </summary>
    public override bool ReadButtonPress() {
        // Read from queue
        bool? r = null;
        if (moveQueue.Count > 0) {
            r = moveQueue.Peek().ReadButtonPress(Time.deltaTime);
        }

        // Free memory for interrupted moves
        if (r == null) {
            if (moveQueue.Count > 1) {
                moveQueue.Dequeue();
                r = moveQueue.Peek().ReadButtonPress(Time.deltaTime);
            }
        }

        // Postprocessing
        return (r != null && ((bool)r && !isTooHigh));
    }

    public override void Update() {
        // Every 1.2 to 1.8 s, a jump held for 0.4 to 1 s is queued, preceded 30% of the time by a
        // flip once above LX_HEIGHT. jumpDelay starts at 0, so the first schedule happens on the
        // second frame.
        if (jumpDelay < 0) {
            if (Random.Range(0f, 1f) < 0.3f && g.CurrentHeight > constants.LX_HEIGHT) {
                moveQueue.Enqueue(new AIMove(AIMove.AIMoveType.FLIP, 0));
            }
            moveQueue.Enqueue(new AIMove(AIMove.AIMoveType.JUMP, Random.Range(0.4f, 1f)));
            jumpDelay = Random.Range(1.2f, 1.8f);
        } else {
            jumpDelay -= Time.deltaTime;
        }

        // Direction -1 means the body is left of its rocket and 1 means right. Being left in
        // LaneA, or right in LaneC, forces an immediate flip to the other side unless a flip is
        // already at the head.
        if (currentLane != null && (
            (currentLane.name == "LaneA" && GetDirectionToRocket() == -1) ||
            (currentLane.name == "LaneC" && GetDirectionToRocket() == 1)
            )) {
            if (CurrentMoveType != AIMove.AIMoveType.FLIP) {
                Debug.Log("AI: Safety flip");
                lastFlipFrame = Time.frameCount;
                EmergencyMove(new AIMove(AIMove.AIMoveType.FLIP, 0));
            }
        }

        // Generate rockets
        if (!IsOnRocket && !jumping) {
            if (holeSpawnDelay < 0) {
                TryGenerateRocket();
                holeSpawnDelay = 0.5f;
            } else {
                holeSpawnDelay -= Time.deltaTime;
            }
        }

        base.Update();
    }

    public override void FixedUpdate() {
        base.FixedUpdate();

        // This runs every physics step while inside the Dead trigger, holding the body at its
        // start offset until leaving that trigger clears the flag.
        if (mustRespawn) {
            r.velocity = Vector2.zero;
            transform.localPosition = FindObjectOfType<GameController>().transform.position + initialPosition;
            TryGenerateRocket();
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // Check if need to generate rockets
        if (other.tag == "Generator") {
            RocketLane lane = GetLane(other.gameObject);
            // Re-entering a generator of the same lane does not request another rocket.
            if (lane != currentLane) {
                currentLane = lane;
                TryGenerateRocket();
            }
        } else if (other.name == "TooHigh") {
            isTooHigh = true;
        } else if (other.name == "TooLow") {
            isTooLow = true;
        } else if (other.name == "Dead") {
            mustRespawn = true;
        } else if (other.name == "MustFlip" && CurrentMoveType != AIMove.AIMoveType.FLIP) {
            if (r.velocity.x < 0 && transform.position.x < laneA.position.x) {
                EmergencyMove(new AIMove(AIMove.AIMoveType.FLIP, 0));
                Debug.Log("AI: Emergency flip back to Lane A");
            } else if (r.velocity.x > 0 && transform.position.x > laneC.position.x) {
                EmergencyMove(new AIMove(AIMove.AIMoveType.FLIP, 0));
                Debug.Log("AI: Emergency flip back to Lane C");
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Generator") {
            // NOP
        } else if (other.name == "TooHigh") {
            isTooHigh = false;
        } else if (other.name == "TooLow") {
            isTooLow = false;
        } else if (other.name == "Dead") {
            mustRespawn =  false;
        }
    }

    private RocketLane GetLane(GameObject generator) {
        return generator.transform.parent.GetComponent<RocketLane>();
    }

    private void TryGenerateRocket() {
        if (currentLane != null) {
            // This requests a rocket half a unit above the body. Assigning it through
            // CurrentRocket attaches the body and cancels any jump, while a null result leaves the
            // body falling.
            Rocket r = currentLane.GenerateRocket(transform.position.y + 0.5f);
            if (r != null) {
                CurrentRocket = r;
            }
        }
    }

    /// <summary>
    /// Clearing first discards pending jumps, so the given move is read on the next press check.
    /// </summary>
    private void EmergencyMove(AIMove move) {
        moveQueue.Clear();
        moveQueue.Enqueue(move);
    }
}
