/*
 * Plays back one scripted button-press pattern for the AI. The constructor fills a queue of
 * presses read before the delay, sets a value returned while the delay runs, and fills a queue
 * read after it. Each ReadButtonPress call consumes one step, and null marks the move as finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIMove {
    
    public enum AIMoveType {JUMP, WAIT, FLIP}

    AIMoveType type;
    float delay;

    Queue<bool> beforeDelay = new Queue<bool>();
    bool duringDelay;
    Queue<bool> afterDelay = new Queue<bool>();


    public AIMove(AIMoveType type, float delay = 0) {
        this.type = type;
        this.delay = delay;

        // JUMP yields false, then true while the delay lasts (a held charge), then a single false
        // release. FLIP yields true then false, a short tap. WAIT enqueues nothing, so it returns
        // false during its delay and null after.
        switch(type) {
            case AIMoveType.JUMP:
                beforeDelay.Enqueue(false);
                duringDelay = true;
                afterDelay.Enqueue(false);
                break;
            case AIMoveType.FLIP:
                duringDelay = false;
                afterDelay.Enqueue(true);
                afterDelay.Enqueue(false);
                break;
        }
    }

    /// <summary>
    /// The delay only counts down once the before-queue is empty. For example, JUMP with delay 0.6
    /// returns false, then true until 0.6 s of dt has been consumed, then false, then null on every
    /// later call.
    /// </summary>
    public bool? ReadButtonPress(float dt) {
        if (beforeDelay.Count > 0) {
            return beforeDelay.Dequeue();
        } else {
            delay -= dt;
            if (delay > 0) {
                return duringDelay;
            } else {
                if (afterDelay.Count > 0) {
                    return afterDelay.Dequeue();
                } else {
                    return null;
                }
            }
        }
    }

    public AIMoveType Type {
        get { return type; }
    }
}
