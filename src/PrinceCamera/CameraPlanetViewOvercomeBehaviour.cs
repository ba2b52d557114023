/*
 * Pushes CameraPlanetViewOvercomeGesturesContext when the overcome state is entered and clears the
 * gesture context stack when it is left.
 */
using UnityEngine;
using Lazy;
using IoC;
using Models;
using Controllers;
using UIControllers;

namespace PrinceCamera
{
    public class CameraPlanetViewOvercomeBehaviour : CameraStateWithGestureContextBehaviour<CameraPlanetViewOvercomeGesturesContext>
    {
    }
}
