/*
 * An empty MonoBehaviour: attaching it adds no fields and handles no messages.
 */
using UnityEngine;

public class Block_CS : MonoBehaviour
{
}
