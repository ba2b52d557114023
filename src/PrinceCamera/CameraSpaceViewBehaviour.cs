/*
 * Binds the space view animator state to CameraSpaceViewGesturesContext and CameraSpaceView
 * through the shared base behaviour.
 */
using UnityEngine;
using Lazy;
using IoC;

namespace PrinceCamera
{
    public class CameraSpaceViewBehaviour : CameraStateBaseBehaviour<CameraSpaceViewGesturesContext, CameraSpaceView>
    {
      
    }
}
