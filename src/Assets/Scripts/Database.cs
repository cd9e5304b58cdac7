/*
 * An editor-created asset that bundles the prop spawn table for spawners.
 */
using UnityEngine;

[CreateAssetMenu]
public class Database : ScriptableObject
{
    public PropSpecs props;
}
