    using UnityEngine;

    /// <summary>
    /// Acceleration behaviour for the vehicle.
    /// </summary>
    [RequireComponent(typeof(AccelerometerInput))]
    public class Bicycle : MonoBehaviour
    {
        AccelerometerInput acinput;
        float throttleInput = 0;
        float steerInput;
        bool handbrake;

        Camera mainCamera;
        float currentfieldOfview = 50;

        // Use this for initialization
        void Start()
        {
             acinput = GetComponent<AccelerometerInput>();
            // Fails with a NullReferenceException unless an object is named exactly "MainCamera".
            mainCamera = GameObject.Find("MainCamera").GetComponent<Camera>();

        }

        private void FixedUpdate()
        {
            // Steer comes from the on-screen wheel in control mode 1, else from the tilt; the HUD's
            // throttle and brake prefs add to the buttons' own inputs.
            steerInput = PlayerPrefs.GetInt("controlmode") == 1 ? PlayerPrefs.GetFloat("steer") : Input.acceleration.x;
            acinput.Move(steerInput, Mathf.Max(throttleInput, PlayerPrefs.GetFloat("throttle")), handbrake || PlayerPrefs.GetFloat("handbrake") == 1);
            mainCamera.fieldOfView = currentfieldOfview;
        }

        public void ThrottleUp()
        {
            throttleInput = 0;
            currentfieldOfview = 50;

        }

        public void ThrottleDown()
        {
            throttleInput = 1;
            currentfieldOfview = 60;

        }

        public void HandBrake()
        {
            // Each call flips the state, so two calls cancel out.
            handbrake = !handbrake;
        }

        void OnCollisionEnter(Collision collision)
        {
        }
    }
