/*
 * Holds the prop list and picks which props to spawn: mandatory ones at a set height, and random
 * ones at an average rate per minute within a height band.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu]
public class PropSpecs : ScriptableObject {
    
    public List<PropSpec> propSpecs;

    public List<PropSpec> GetMandatorySpawns(float currentHeight, List<string> alreadySpawned) {
        var r = new List<PropSpec>();
        foreach (var p in propSpecs) {
            // A mandatorySpawnHeight of 0 or less disables the mandatory spawn, and names identify
            // specs already spawned.
            if (p.mandatorySpawnHeight > 0 && p.mandatorySpawnHeight <= currentHeight && !alreadySpawned.Contains(p.Name)) {
                r.Add(p);
            }
        }
        return r;
    }

    public List<PropSpec> GetRandomSpawns(float currentHeight, float dt, Dictionary<string, float> lastSpawnByTime) {
        var r = new List<PropSpec>();
        foreach (var p in propSpecs) {
            if (!lastSpawnByTime.ContainsKey(p.Name)) lastSpawnByTime[p.Name] = 0;
            // Each prop waits at least 0.2 s after its last spawn, and a negative height bound
            // leaves that side open.
            if (p.averageCountPerMinute > 0 && Time.time - lastSpawnByTime[p.Name] > 0.2f) {
                if (p.heightRange.x < 0 || currentHeight >= p.heightRange.x) {
                    if (p.heightRange.y < 0 || currentHeight <= p.heightRange.y) {
                        // Succeeds with probability dt*rate/60. For example, 6 per minute checked
                        // every 0.2 s rolls in 0 to 50, a 2% chance that averages 6 per minute.
                        // Once dt*rate reaches 60, the roll always succeeds.
                        if (Random.Range(0f, 60f / (dt * p.averageCountPerMinute)) < 1f) {
                            r.Add(p);
                        }
                    }
                }
            }
        }
        return r;
    }
}
