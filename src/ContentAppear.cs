/*
 * Types talk text onto a label one character per step in Update, then raises mOnloop once the
 * whole string is shown. Initiate resets the counters and starts the loop. EndAppear stops the
 * loop and shows the full text at once, without raising the event.
 */
using UnityEngine;

public class ContentAppear : MonoBehaviour
{
    public delegate void OnLoop();
    public event OnLoop mOnloop;
    
    private string mTalkContent = string.Empty;
    private string mSubTalkContent = string.Empty;
    private UILabel mContentLabel;
    private bool mLoopFlag;
    private float mTime;
    private int mStringLength;
    private int mSubStringLength = 1;
    
    private float mIntervalAppearTime = 0.01f;

    public bool LoopFlag
    {
        get { return mLoopFlag; }
    }

    public void Initiate(string talk_content)
    {
        mTalkContent = talk_content;
        mStringLength = talk_content.Length;

        mTime = 0;
        mSubStringLength = 1;

        mLoopFlag = true;
    }

    void Start()
    {
        mContentLabel = gameObject.GetComponent<UILabel>();
    }

    void Update()
    {
        if (mLoopFlag)
        {
            mTime += Time.deltaTime;

            // A step needs more than 0.01 s since the last one, so each frame adds at most one
            // character; a 5-character string takes at least 5 frames, plus one more frame to
            // raise the event.
            if (mTime > mIntervalAppearTime && mSubStringLength <= mStringLength)
            {
                mTime = 0.0f;

                mSubTalkContent = mTalkContent.Substring(0, mSubStringLength);
                mContentLabel.text = mSubTalkContent;

                mSubStringLength++;
            }
            else if(mSubStringLength > mStringLength)
            {
                mLoopFlag = false;

                if (mOnloop != null)
                {
                    mOnloop();
                }
            }
        }
    }

    public void EndAppear()
    {
        mLoopFlag = false;

        mContentLabel.text = mTalkContent;
    }
}
