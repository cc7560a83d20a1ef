/*
 * An empty component that adds no fields and no behaviour.
 */
using UnityEngine;

public class CommandLineUI : MonoBehaviour
{
}
