// Stand-in for the Standard Assets car scripts (UnityStandardAssets.Vehicles.Car), written from their callers in src/:
// CarUserControl drives its car forward along z at a speed that follows SpeedAxis, CarController.Boost() speeds it up
// for a second, CarAudio is the engine-sound behaviour.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public float TopSpeed = 30f;
        public float BoostSpeed = 15f;
        float boostLeft;

        public float CurrentSpeed => boostLeft > 0 ? TopSpeed + BoostSpeed : TopSpeed;

        public void Boost() => boostLeft = 1f;

        void Update() => boostLeft -= Time.deltaTime;
    }

    public class CarUserControl : MonoBehaviour
    {
        /// <summary>1 drives at full speed, 0 stops the car.</summary>
        public float SpeedAxis = 1f;

        void Update()
        {
            Rigidbody body = GetComponent<Rigidbody>();
            body.velocity = new Vector3(body.velocity.x, body.velocity.y, SpeedAxis * GetComponent<CarController>().CurrentSpeed);
        }
    }

    public class CarAudio : MonoBehaviour { }
}
