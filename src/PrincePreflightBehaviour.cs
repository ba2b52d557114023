/*
 * Attaches to the preflight state but adds no behaviour.
 */
using UnityEngine;
using Controllers;

public class PrincePreflightBehaviour : StateMachineBehaviour
{
}
