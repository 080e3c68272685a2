// Stand-in for EVP, the vehicle-physics asset: no physics here. Each frame the speed follows the
// throttle forward or backward and falls under the brake; a kinematic Rigidbody holds it at 0.
using System;
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float steerInput, throttleInput, brakeInput, speed;
        public float maxSpeed = 20f, acceleration = 5f, brakeDeceleration = 10f;

        void Update()
        {
            Rigidbody body = GetComponent<Rigidbody>();
            if (body && body.isKinematic)
            {
                speed = 0;
                return;
            }
            speed = Toward(speed, throttleInput * maxSpeed, acceleration * Time.deltaTime);
            speed = Toward(speed, 0, brakeInput * brakeDeceleration * Time.deltaTime);
        }

        static float Toward(float from, float to, float step)
        {
            return from < to ? Math.Min(from + step, to) : Math.Max(from - step, to);
        }
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
        public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

        public class SmoothFollowSettings
        {
            public float distance = 10f, height = 5f;
            public override string ToString() { return "distance " + distance + ", height " + height; }
        }
    }

    public class VehicleAudio : MonoBehaviour { }
}
