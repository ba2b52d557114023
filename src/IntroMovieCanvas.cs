/*
 * Registers this canvas in the IoC container at Awake.
 */
using UnityEngine;

public class IntroMovieCanvas : MonoBehaviour
{
    private void Awake()
    {
        IoC.IoCContainer.RegisterInstance(this);
    }
}
