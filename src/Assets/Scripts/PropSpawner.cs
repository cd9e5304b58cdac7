/*
 * Spawns decorative props as height grows, driven by the PropSpecs table in the Database. Each
 * frame it spawns mandatory props whose height has been reached, once per name. At most every 0.2
 * s it rolls random spawns and records their times. It then destroys spawned props that are too
 * far vertically from the spawner.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropSpawner : MonoBehaviour {
    
    private float leftX, rightX;

    private GameController g;

    public Database database;

    List<string> alreadySpawnedMandatories = new List<string>();
    Dictionary<string, float> lastSpawnByTime = new Dictionary<string, float>();

    public List<Transform> spawned = new List<Transform>();
    public Constants constants;
    float lastRandomSpawnTime = -1000f;

    public void Start() {
        leftX = transform.Find("Left").position.x;
        rightX = transform.Find("Right").position.x;
        g = FindObjectOfType<GameController>();
        // Places itself above its parent by CameraSize + 1.
        transform.localPosition = new Vector3(0, g.CameraSize + 1);
    }

    public void Update () {
        int h = g.CurrentHeight;

        // Mandatory spawns
        foreach (var p in database.props.GetMandatorySpawns(h, alreadySpawnedMandatories)) {
            Spawn(p);
            alreadySpawnedMandatories.Add(p.Name);
        }

        // Random spawns
        const float RANDOM_SPAWN_PERIOD = 0.2f;
        // The elapsed time is passed to the random roll so spawn odds scale with the real
        // interval; the initial -1000 makes the first frame roll.
        float dt = Time.time - lastRandomSpawnTime;
        if (dt > RANDOM_SPAWN_PERIOD) {
            lastRandomSpawnTime = Time.time;

            foreach (var p in database.props.GetRandomSpawns(h, dt, lastSpawnByTime)) {
                Spawn(p);
                lastSpawnByTime[p.Name] = Time.time;
            }

            // Destruction
            List<Transform> toRemove = new List<Transform>();
            // The rebuilt list keeps only props within OFFSCREEN_DISTANCE vertically; the others
            // are destroyed.
            foreach (var p in spawned) {
                if (Mathf.Abs(transform.position.y - p.position.y) > constants.OFFSCREEN_DISTANCE) {
                    Destroy(p.gameObject);
                }
                else {
                    toRemove.Add(p);
                }
            }
            spawned = toRemove;
        }
    }

    public GameObject Spawn (PropSpec propSpec) {
        // xRange is a fraction of the Left-to-Right span. For example, xRange (0.25, 0.75) with
        // Left -5 and Right 5 gives an x between -2.5 and 2.5.
        float x = leftX + Random.Range(propSpec.xRange.x, propSpec.xRange.y) * (rightX - leftX);
        var go = Instantiate(propSpec.prop, new Vector3(x, transform.position.y, transform.position.z), Quaternion.identity);

        // A depth of 0 keeps the prefab's own parallax depth.
        if (go.GetComponent<Parallax>() != null && propSpec.depth != 0) {
            go.GetComponent<Parallax>().depth = propSpec.depth;
        }

        spawned.Add(go.transform);

        return go;
    }
}
