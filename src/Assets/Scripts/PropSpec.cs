/*
 * Asset holding a prop prefab with its depth, spawn trigger settings and horizontal placement
 * range; Name returns the prefab's name.
 */
using UnityEngine;

[CreateAssetMenu]
public class PropSpec : ScriptableObject {
    public GameObject prop;

    [Header("Misc")]
    public float depth; // 0 is unchanged

    public string Name {
        get { return prop.name; }
    }

    [Header("Triggers")]
    public float mandatorySpawnHeight = -1;
    public Vector2 heightRange = new Vector2(-1, -1);
    public float averageCountPerMinute = -1;

    [Header("Randomization")]
    public Vector2 xRange = new Vector2(0f, 1f);
}
