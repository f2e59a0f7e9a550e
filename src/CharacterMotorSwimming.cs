/*
 * An empty component, added to each mob prefab, with no behaviour of its own.
 */
using UnityEngine;

public class CharacterMotorSwimming : MonoBehaviour
{
}
