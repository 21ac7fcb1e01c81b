/*
 * Drives a car without player input by steering its wheel colliders toward a looping chain of
 * waypoints. Start records each wheel's resting geometry and collects the waypoints from
 * AllTargets. Each Update advances the waypoint, derives throttle and steering from angles to it,
 * adjusts maxSpeed through the waypoint tags and the distance to playerCar, then calls CarMove and
 * UpdateWheels. maxSpeed and workchangespeed are the state shared by the tag handling and the
 * distance check.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    public WheelCollider WheelBackLeftCol, WheelBackRightCol, WheelForwardLeftCol, WheelForwardRightCol;
    public Transform WheelBackLeftTransform, WheelBackRightTransform, WheelForwardLeftTransform, WheelForwardRightTransform;
    public float maxAccel;
    public float maxBrake;
    public float maxRotate;
    public float maxSpeed;
    float maxspeedforchange;
    float StartRadiusBackLeft, StartRadiusBackRight, StartRadiusForwardLeft, StartRadiusForwardRight;
    float StartSusDistBackLeft, StartSusDistBackRight, StartSusDistForwardLeft, StartSusDistForwardRight;
    Vector3 wheelStartPosBackLeft, wheelStartPosBackRight, wheelStartPosForwardLeft, wheelStartPosForwardRight;
    float WheelRotationBackLeft, WheelRotationBackRight, WheelRotationForwardLeft, WheelRotationForwardRight;
    public Transform playerCar;
    /// <summary>
    /// When enabled and both cars face the same general way (positive dot product of their forward
    /// vectors), a gap over 50 units caps maxSpeed at 60 and a smaller gap restores the saved
    /// speed. When the cars face apart, nothing changes.
    /// </summary>
    private bool LessSpeedByDistanceBetweenCars()
    {
        if (workchangespeed)
        {
            Vector3 enemycarforward = playerCar.forward;
            if (Vector3.Dot(transform.forward, enemycarforward) > 0)
            { 
                if (Vector3.Distance(transform.position, playerCar.position) > 50f)
                {
                    maxSpeed = 60;
                    return true;
                }
                else
                {
                    maxSpeed = maxspeedforchange;
                    return false;
                }
            }
        }
        return false;
    }

    private void Start()
    {
        // Saved before the null checks, so the tag and distance logic always has the starting
        // speed to restore.
        maxspeedforchange = maxSpeed;//добавил дз обгона врага, скорость стандартная у тачки игрока
        // Returning early leaves the start radii, suspension and positions at zero and skips
        // building Targets.
        if (WheelBackLeftCol == null || WheelBackRightCol == null || WheelForwardLeftCol == null || WheelForwardRightCol == null)
        {
            print("No Wheel Collider");
            return;
        }
        if (WheelBackLeftTransform == null || WheelBackRightTransform == null || WheelForwardLeftTransform == null || WheelForwardRightTransform == null)
        {
            print("No Transform");
            return;
        }

        StartRadiusBackLeft = WheelBackLeftCol.radius;
        StartRadiusBackRight = WheelBackRightCol.radius;
        StartRadiusForwardLeft = WheelForwardLeftCol.radius;
        StartRadiusForwardRight = WheelForwardRightCol.radius;

        StartSusDistBackLeft = WheelBackLeftCol.suspensionDistance;
        StartSusDistBackRight = WheelBackRightCol.suspensionDistance;
        StartSusDistForwardLeft = WheelForwardLeftCol.suspensionDistance;
        StartSusDistForwardRight = WheelForwardRightCol.suspensionDistance;

        wheelStartPosBackLeft = WheelBackLeftTransform.localPosition;
        wheelStartPosBackRight = WheelBackRightTransform.localPosition;
        wheelStartPosForwardLeft = WheelForwardLeftTransform.localPosition;
        wheelStartPosForwardRight = WheelForwardRightTransform.localPosition;

        if (AllTargets != null)
        {
            // The result includes inactive objects, all descendants and the AllTargets root
            // itself, which comes first, so each other entry i goes to Targets[i - 1]. Hierarchy
            // order becomes route order.
            Transform[] allChildren = AllTargets.GetComponentsInChildren<Transform>(true);
            Targets = new GameObject[allChildren.Length - 1];
            for (int i = 0; i < allChildren.Length; i++)
            {
                if (allChildren[i].gameObject != AllTargets)
                {
                    Targets[i - 1] = allChildren[i].gameObject;
                }
            }
        }
    }
    int currentTargetIndex = 0;
    public Transform Target;
    /// <summary>
    /// Within this distance of the target the car enters ModeAlienation. MaxAlienation is the extra
    /// distance beyond MaxDistance it must reach to leave that mode.
    /// </summary>
    public float MaxDistance;
    public float MaxAlienation;
    public GameObject[] Targets;
    public GameObject AllTargets;
    public float TimeTargetUpdate;
    /// <summary>
    /// Only ever grows, so once it passes TimeTargetUpdate the 15-unit distance alone decides when
    /// to advance.
    /// </summary>
    float TimerUpdateTarget;
    bool ModeAlienation;
    int lessmore = 2; // 0 - меньше, 1 - стандарт, 2 - больше
    bool workchangespeed = true; // работает ли замедление и ускорение
    private void Update()
    {
        // With no target and no waypoints the whole frame is skipped, so no torque or wheel update
        // happens.
        if (Target == null)
        {
            if (Targets == null || Targets.Length == 0)
            {
                return;
            }
            else
            {
                Target = Targets[0].transform;
            }
        }
        else
        {
            TimerUpdateTarget += Time.deltaTime;
            if (TimerUpdateTarget >= TimeTargetUpdate && Vector3.Distance(transform.position, Target.position) < 15)
            {
                // LessSpeed caps speed at 60 and turns the distance check off. MoreSpeed restores
                // the saved speed and turns the check on. MoreSpeedIgnoreRule restores the speed
                // but keeps the check off. Other tags change nothing.
                switch (Targets[currentTargetIndex].tag)
                {
                    case "LessSpeed":
                        lessmore = 1;
                        maxSpeed = 60;
                        workchangespeed = false;
                        break;
                    case "MoreSpeed":
                        lessmore++;
                        maxSpeed = maxspeedforchange;
                        workchangespeed = true;
                        break;
                    case "MoreSpeedIgnoreRule":
                        lessmore = 1;
                        maxSpeed = maxspeedforchange;
                        workchangespeed = false;
                        break;
                }
                currentTargetIndex++;
                if (currentTargetIndex >= Targets.Length)
                {
                    currentTargetIndex = 0;
                }
                Target = Targets[currentTargetIndex].transform;

            }
        }

        float _accel = 0f;
        float _rotate = 0f;

        float _VectorAngle = 0f;

        if (Target != null)
        {
            
            if (!ModeAlienation)
            {
                // Throttle is 90 minus the angle between forward and the direction to the target,
                // clamped to -1..1. A target 30 degrees off gives full forward, and one at 150
                // degrees gives full reverse.
                _accel = Mathf.Clamp(-(Vector3.Angle(Target.position - transform.position, transform.forward) - 90), -1, 1);
                // A target 30 degrees to the right makes the angle to right 60, giving 30 degrees
                // of steer before the maxRotate clamp. When reversing, the sign is flipped.
                if (_accel > 0)
                {
                    _VectorAngle = -(Vector3.Angle(Target.position - transform.position, transform.right) - 90);
                }
                else { 
                    _VectorAngle = Vector3.Angle(Target.position - transform.position, transform.right) - 90; }
                _rotate = Mathf.Clamp(_VectorAngle, -maxRotate, maxRotate);
                if (MaxDistance > Vector3.Distance(transform.position, Target.position))
                {
                    ModeAlienation = true;
                }
            }
            else
            {
                // In ModeAlienation the throttle sign is reversed, so a target ahead gives reverse
                // drive, and steering uses the reversing sign.
                _accel = Mathf.Clamp(Vector3.Angle(Target.position - transform.position, transform.forward) - 90, -1, 1);
                _VectorAngle = Vector3.Angle(Target.position - transform.position, transform.right) - 90;
                _rotate = Mathf.Clamp(_VectorAngle, -maxRotate, maxRotate);
                // Leaving needs a distance beyond MaxDistance + MaxAlienation, so the two limits
                // form a band instead of one switching point.
                if (MaxDistance + MaxAlienation < Vector3.Distance(transform.position, Target.position))
                {
                    ModeAlienation = false;
                }
            }
        }
        // Runs before CarMove, so any cap it sets applies in the same frame.
        LessSpeedByDistanceBetweenCars();
        CarMove(_accel, _rotate);
        UpdateWheels();
    }
    /// <summary>
    /// Drives only the rear wheels and steers only the front ones. A rear wheel turning against the
    /// wanted direction is braked. Brakes are released and accel * maxAccel applied only when both
    /// rear wheels turn the wanted way.
    /// </summary>
    void CarMove(float accel, float rotate)
    {
        // When accel is exactly 0 neither branch runs, so the rear wheels keep the torques set in
        // earlier frames.
        if (accel > 0)
        {
            if (WheelBackLeftCol.rpm < 0)
            {
                WheelBackLeftCol.brakeTorque = maxBrake;
            }
            if (WheelBackRightCol.rpm < 0)
            {
                WheelBackRightCol.brakeTorque = maxBrake;
            }
            else if (WheelBackLeftCol.rpm >= 0)
            {
                WheelBackLeftCol.brakeTorque = 0f;
                WheelBackRightCol.brakeTorque = 0f;
                // The limit is in wheel rpm: a maxSpeed of 60 allows up to 600 rpm before torque
                // drops to zero.
                if (WheelBackLeftCol.rpm > maxSpeed * 10f)
                {
                    WheelBackLeftCol.motorTorque = 0f;
                }
                else
                {
                    WheelBackLeftCol.motorTorque = accel * maxAccel;
                }
                if (WheelBackRightCol.rpm > maxSpeed * 10f)
                {
                    WheelBackRightCol.motorTorque = 0f;
                }
                else{ 
                    WheelBackRightCol.motorTorque = accel * maxAccel;
                }
            }
        }
        else if (accel < 0)
        {
            if (WheelBackLeftCol.rpm > 0)
            {
                WheelBackLeftCol.brakeTorque = maxBrake;
            }
            if (WheelBackRightCol.rpm > 0)
            {
                WheelBackRightCol.brakeTorque = maxBrake;
            }
            else if (WheelBackLeftCol.rpm <= 0)
            {
                WheelBackLeftCol.brakeTorque = 0f;
                WheelBackRightCol.brakeTorque = 0f;
                if (WheelBackLeftCol.rpm < -maxSpeed * 10f)
                {
                    WheelBackLeftCol.motorTorque = 0f;
                }
                else
                {
                    WheelBackLeftCol.motorTorque = accel * maxAccel;
                }
                if (WheelBackRightCol.rpm < -maxSpeed * 10f)
                {
                    WheelBackRightCol.motorTorque = 0f;
                }
                else
                {
                    WheelBackRightCol.motorTorque = accel * maxAccel;
                }
            }
        }

        WheelForwardLeftCol.steerAngle = rotate;
        WheelForwardRightCol.steerAngle = rotate;
    }

    /// <summary>
    /// Only local y and spin about X are set, so the meshes do not show the steer angle.
    /// </summary>
    void UpdateWheels()
    {
        WheelHit wheelHit;
        Vector3 tempBackLeft = WheelBackLeftTransform.localPosition;
        Vector3 tempBackRight = WheelBackRightTransform.localPosition;
        Vector3 tempForwardLeft = WheelForwardLeftTransform.localPosition;
        Vector3 tempForwardRight = WheelForwardRightTransform.localPosition;

        if (WheelBackLeftCol.GetGroundHit(out wheelHit))
        {
            // Places the wheel centre one radius above the contact point along the car's up. A
            // centre 0.5 above the hit with radius 0.4 is lowered by 0.1.
            tempBackLeft.y -= (Vector3.Dot(WheelBackLeftTransform.position - wheelHit.point, transform.up) - StartRadiusBackLeft);
        }
        else
        {
            // In the air, the wheel hangs at its resting height minus the full suspension
            // distance.
            tempBackLeft.y = wheelStartPosBackLeft.y - StartSusDistBackLeft;
        }

        if (WheelBackRightCol.GetGroundHit(out wheelHit))
        {
            tempBackRight.y -= (Vector3.Dot(WheelBackRightTransform.position - wheelHit.point, transform.up) - StartRadiusBackRight);
        }
        else
        {
            tempBackRight.y = wheelStartPosBackRight.y - StartSusDistBackRight;
        }

        if (WheelForwardLeftCol.GetGroundHit(out wheelHit))
        {
            tempForwardLeft.y -= (Vector3.Dot(WheelForwardLeftTransform.position - wheelHit.point, transform.up) - StartRadiusForwardLeft);
        }
        else
        {
            tempForwardLeft.y = wheelStartPosForwardLeft.y - StartSusDistForwardLeft;
        }

        if (WheelForwardRightCol.GetGroundHit(out wheelHit))
        {
            tempForwardRight.y -= (Vector3.Dot(WheelForwardRightTransform.position - wheelHit.point, transform.up) - StartRadiusForwardRight);
        }
        else { tempForwardRight.y = wheelStartPosForwardRight.y - StartSusDistForwardRight; }

        WheelBackLeftTransform.localPosition = tempBackLeft;
        WheelBackRightTransform.localPosition = tempBackRight;
        WheelForwardLeftTransform.localPosition = tempForwardLeft;
        WheelForwardRightTransform.localPosition = tempForwardRight;


        // rpm times 360/60 gives degrees per second. At 600 rpm and a 0.02 s frame that adds 72
        // degrees, and Mathf.Repeat wraps the total into 0..360.
        WheelRotationBackLeft = Mathf.Repeat(WheelRotationBackLeft + Time.deltaTime * WheelBackLeftCol.rpm * (360f / 60f), 360f);
        WheelRotationBackRight = Mathf.Repeat(WheelRotationBackRight + Time.deltaTime * WheelBackRightCol.rpm * (360f / 60f), 360f);
        WheelRotationForwardLeft = Mathf.Repeat(WheelRotationForwardLeft + Time.deltaTime * WheelForwardLeftCol.rpm * (360f / 60f), 360f);
        WheelRotationForwardRight = Mathf.Repeat(WheelRotationForwardRight + Time.deltaTime * WheelForwardRightCol.rpm * (360f / 60f), 360f);
        WheelBackLeftTransform.localRotation = Quaternion.Euler(WheelRotationBackLeft, 0f, 0f);
        WheelBackRightTransform.localRotation = Quaternion.Euler(WheelRotationBackRight, 0f, 0f);
        WheelForwardLeftTransform.localRotation = Quaternion.Euler(WheelRotationForwardLeft, 0f, 0f);
        WheelForwardRightTransform.localRotation = Quaternion.Euler(WheelRotationForwardRight, 0f, 0f);



    }
    


}
