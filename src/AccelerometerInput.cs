/*
 * Drives a vehicle forward at a per-step velocity and shifts it sideways by steer input, writing
 * its position through tempPos instead of physics forces. On each physics step, ThrottleUpCar
 * changes velocity and engine pitch from the throttle and brake last passed to Move, and advances
 * tempPos.z. Move stores those inputs, sets tempPos.x and applies tempPos and a roll to the
 * transform. Update keeps two bus markers at fixed z offsets from the car and turns a steering
 * image by device tilt.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Position is driven only through tempPos: Move applies it each call, FixedUpdate advances z by
/// velocity, and SteerTheCar sets x.
/// </summary>
public class AccelerometerInput : MonoBehaviour
{
    public Vector3 tempPos;
    float smoothspeed = 0.0f;
    public float carMaxspeed;
    public float carminspeed;
    public float maxCarsteer;
    public float carSpeed;
    float carSteer;

    public float speedDelta { get; set; }

    void Start()
    {
        startpostion = transform.position;
        tempPos = transform.position;

        //for bus tweeing
        deltabusStartPostion = busStartOffset.position - transform.position;
        deltabusEndPosition = busEndoffset.position - transform.position;

        enginesource = GetComponent<AudioSource>();
        enginesource.clip = enginesound;
        enginesource.loop = true;
        enginesource.Play();

        startangle = Mathf.Atan2(Input.acceleration.y, Input.acceleration.x) * Mathf.Rad2Deg; //get the initial tilt angle
        tempRot = new Vector3(0, 0, angle);
    }
    bool isGameRunning = true;

    //digital car steering wheel angle
    float velocity;
    float angle;
    float startangle;
    bool brake;
    float throttle;


    Vector3 startpostion;

    public Image steeringImage;

    public Transform busStartOffset;//busStartPosition
    public Transform busEndoffset;//busEndPostion
    Vector3 deltabusStartPostion;
    Vector3 deltabusEndPosition;
    Vector3 carRotation;

    public AudioClip enginesound;
    AudioSource enginesource;

    Vector3 tempRot;

    private void Update()
    {
        if (isGameRunning)
        {
            // Only z follows the car, keeping the offset measured in Start, while each marker's x
            // and y stay where they are.
            busStartOffset.position = new Vector3(busStartOffset.position.x, busStartOffset.position.y, deltabusStartPostion.z + transform.position.z);
            busEndoffset.position = new Vector3(busEndoffset.position.x, busEndoffset.position.y, deltabusEndPosition.z + transform.position.z);
            // Clearing the rigidbody's motion keeps collisions from pushing the car, so only
            // tempPos moves it.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

            carRotation.z = 0;
            carRotation.x = 0;

            UpdateSteeringPicture();
        }
    }

    public void Move(float steer, float throttle, bool brake)
    {
        this.brake = brake;
        this.carSteer = steer;
        this.throttle = throttle;

        SteerTheCar();

        carRotation.z = maxCarsteer * steer;//car steering rotation
        transform.position = tempPos;
        transform.rotation = Quaternion.Euler(carRotation);
    }

    public void StopAudioSound()
    {
        enginesource.Stop();
    }
    public void PlayAudioSound()
    {
        enginesource.Play();
    }
    private void FixedUpdate()
    {
        ThrottleUpCar();
        carSpeed = CalculateCarSpeed();
        // Stored truncated, so 25.9 is saved as 25.
        PlayerPrefs.SetInt("carspeed", (int)carSpeed);

        //for start postion and velocity
        startpostion = transform.position;

    }

    void SteerTheCar()
    {
        //steering
        tempPos.x = carSteer * (Time.deltaTime * 0.9f) * maxCarsteer + transform.position.x;
    }

    void UpdateSteeringPicture()
    {
        // Adds the tilt change since the last frame, so angle totals the change since Start:
        // tilting from 90 to 100 degrees gives 10 and the image turns to -10.
        angle += Mathf.Atan2(Input.acceleration.y, Input.acceleration.x) * Mathf.Rad2Deg - startangle;
        tempRot = new Vector3(0, 0, -angle);
        steeringImage.transform.eulerAngles = tempRot;


        startangle = Mathf.Atan2(Input.acceleration.y, Input.acceleration.x) * Mathf.Rad2Deg;
    }

    void ThrottleUpCar()
    {

        if (throttle > 0.01f && !brake)
        {
            ///acceleration is here
            if (velocity < carMaxspeed)
            {
                // velocity is world units per physics step and is not time-scaled, so it can
                // overshoot carMaxspeed by up to 0.01.
                velocity = velocity + 0.01f;
            }

            if (enginesource.pitch <= 1.57f)
            {
                enginesource.pitch = enginesource.pitch + 0.005f;
            }
        }
        else if (!brake)
        {
            //deceleration
            if (velocity > carminspeed)
            {
                velocity = velocity - 0.009f;

            }
            else
            {
                // Below carminspeed the car speeds up 0.01 per step, so it never coasts or brakes
                // to a stop.
                velocity = velocity + 0.01f;
            }

            if(enginesource.pitch >= 0.5f)
            {
                enginesource.pitch = enginesource.pitch - 0.005f;
            }
        }
        else
        {
            //deceleration
            if (velocity > carminspeed)
            {
                velocity = velocity - 0.01f;
            }
            else
            {
                velocity = velocity + 0.01f;
            }

            if (enginesource.pitch >= 1.0f)
            {
                // While braking, pitch falls to about 0.99 at lowest; coasting lets it fall to
                // about 0.495, and throttle raises it to about 1.575.
                enginesource.pitch = enginesource.pitch - 0.01f;
            }

        }

        //move car
        tempPos.z = tempPos.z + velocity;

    }



    public float CalculateCarSpeed()
    {
        // Distance moved since the last physics step over the step time: moving 0.5 units in 0.02
        // seconds gives 25.
        speedDelta = ((transform.position - startpostion) / Time.deltaTime).magnitude;
        return speedDelta;
    }
}
