/*
 * Moves the object's local position back and forth between FromPosition and ToPosition without
 * end. Update advances a 0 to 1 factor by deltaTime divided by Duration, and Sample turns it into
 * an eased position. At each end the two positions swap and the factor restarts from 0.
 */
using UnityEngine;

/**
    * Tween the object's position.
    */

public class MoveMainMenuWaves : MonoBehaviour
{
    public float Duration = 5f;
    public bool SteeperCurves = false;

    public Vector3 FromPosition;
    public Vector3 ToPosition;

    float amountPerDelta
    {
        get
        {
            if (mDuration != Duration)
            {
                mDuration = Duration;
                // Cached until Duration changes. A Duration of 5 gives 0.2 per second, and a zero
                // or negative Duration gives 1000 per second, so one leg ends in about a frame.
                mAmountPerDelta = Mathf.Abs((Duration > 0f) ? 1f / Duration : 1000f);
            }
            return mAmountPerDelta;
        }
    }
    float mAmountPerDelta = 1f;

    GameObject go;
    Transform t;

    bool isMoving;

    float mStartTime;
    float mDuration;
    float mFactor;

    void Awake()
    {
        go = this.gameObject;
        t = transform;
    }

    void Start()
    {
        mStartTime = Time.realtimeSinceStartup;
        isMoving = true;
    }

    /**
         * In operation when not finished.
         */
    void Update()
    {
        if (isMoving)
        {
            float deltaTime = Time.deltaTime;

            // If the delay hasn't passed yet, do nothing.
            if (Time.realtimeSinceStartup < mStartTime) return;

            // Advance the sampling factor
            mFactor += amountPerDelta * deltaTime;

            if (mFactor > 1f || mFactor < 0f)
            {
                // Play style
                mFactor = Mathf.Clamp01(mFactor);
                // Sampling at exactly 1 snaps to ToPosition before the swap, so the next leg
                // starts where this one ended.
                Sample(mFactor, true);

                if ((mFactor == 1f && mAmountPerDelta > 0f) || mFactor == 0f && mAmountPerDelta < 0f)
                {
                    Vector3 temp = FromPosition;
                    FromPosition = ToPosition;
                    ToPosition = temp;

                    mStartTime = Time.realtimeSinceStartup;
                    mFactor = 0f;
                }
            }
            else Sample(mFactor, false);
        }
    }

    /**
         * Sample the tween at the specified factor.
         */
    void Sample(float factor, bool isFinished)
    {
        // Calculate the sinusoidal value based on the animation factor
        float fact = Mathf.Clamp01(factor);
        // Subtracting sin(2πf)/(2π) gives an ease-in-out curve with zero slope at both ends, e.g.
        // f 0.25 gives about 0.091, f 0.5 gives 0.5 and f 1 gives 1.
        fact -= Mathf.Sin(fact * Mathf.PI * 2f) / (Mathf.PI * 2f);

        if (SteeperCurves)
        {
            // Remaps the curve around its midpoint. An eased value of 0.25 becomes -0.5, then 0.5,
            // then 0.75, and finally 0.125.
            fact = fact * 2f - 1f;
            float sign = Mathf.Sign(fact);
            fact = 1f - Mathf.Abs(fact);
            fact = 1f - (fact * fact);
            fact = (sign * fact * 0.5f) + 0.5f;
        }

        t.localPosition = FromPosition * (1f - fact) + ToPosition * fact;
    }
}
