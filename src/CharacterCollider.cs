/*
 * An empty component, added to each mob prefab; it does nothing itself.
 */
using UnityEngine;

public class CharacterCollider : MonoBehaviour
{
}
