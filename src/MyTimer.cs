/*
 * Calls a delegate repeatedly from a coroutine. StartRun sets the running flag and starts the
 * loop, which calls the delegate and then waits mInterval seconds. The loop ends once StopRun has
 * cleared the flag.
 */
using UnityEngine;
using System.Collections;

public class MyTimer : MonoBehaviour
{
    public delegate void TimedEvent();
    private TimedEvent mTimedEvent;
    
    private float mInterval;
    
    private bool mIsRunning;

    private bool mThreadFlag;//此变量没被使用过

    public void Initiate(float interval, TimedEvent timed_event)
    {
        mInterval = interval;
        // Uses +=, so each Initiate call adds another handler, and all of them run on each tick.
        mTimedEvent += timed_event;
    }


    IEnumerator OnTimedEvent()
    {
        while (mIsRunning)
        {
            if (mTimedEvent != null)
            {
                mTimedEvent();
            }

            yield return new WaitForSeconds(mInterval);
        }
    }

    public void StartRun()
    {
        mIsRunning = true;
        StartCoroutine(OnTimedEvent());
    }

    public void StopRun()
    {
        mIsRunning = false;
    }

    public bool IsRun()
    {
        return mIsRunning;
    }
}
