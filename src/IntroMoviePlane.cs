/*
 * Holds the plane's speed, which the intro states, planets and star container mover read, and
 * raises onSpeedChanged on every set. accelerate returns an Accelerator yield instruction that
 * raises speed each time it is polled until the limit is reached.
 */
using UnityEngine;

public class IntroMoviePlane : MonoBehaviour {

    public event IntroMoviePlaneSpeedChandedEventHandler onSpeedChanged;

    private float _speed;
    public float speed {
        get {
            return _speed;
        }
        set {
            _speed = value;
            if (onSpeedChanged != null) {
                onSpeedChanged(speed);
            }
        }
    }

    public class Accelerator : CustomYieldInstruction {

        private float acceleration;
        private float speedLimit;

        private IntroMoviePlane plane;

        public Accelerator(IntroMoviePlane plane, float acceleration, float speedLimit) {
            this.acceleration = acceleration;
            this.speedLimit = speedLimit;
            this.plane = plane;
        }

        public override bool keepWaiting {
            get {
                // Each poll adds acceleration * deltaTime² / 2 and clamps to [0, speedLimit]:
                // acceleration 10 with deltaTime 0.1 adds 0.05. Waiting stops once speed equals
                // the limit.
                plane.speed = Mathf.Clamp(plane.speed + acceleration * Mathf.Pow(Time.deltaTime, 2) / 2, 0, speedLimit);
                return plane.speed < speedLimit;
            }
        }
    }

    public CustomYieldInstruction accelerate(float acceleration, float speedLimit) {
        return new Accelerator(this, acceleration, speedLimit);
    }

    void Awake() {
        IoC.IoCContainer.RegisterInstance(this);
    }
}
