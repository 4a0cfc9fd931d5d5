/*
 * Plays a Resources-loaded animation clip on a GameObject for a given time, adding the Animation
 * component and this helper when they are missing. The static Play is the entry point.
 */
using UnityEngine;
using System.Collections;

public class AnimForSeconds : MonoBehaviour
{
    private Animation m_anim;
    private string m_animName;

    public static void Play(GameObject target, string animPath, string animName, float duration)
    {
        AnimForSeconds instance = target.GetComponent<AnimForSeconds>();
        if (instance == null)
            instance = target.AddComponent<AnimForSeconds>();
        instance._Play(target, animPath, animName, duration);
    }

    private void _Play(GameObject target, string animPath, string animName, float duration)
    {
        Animation anim = target.animation;
        if (anim == null)
        {
            anim = target.AddComponent<Animation>();
            anim.AddClip(Resources.Load(animPath, typeof(AnimationClip)) as AnimationClip, animName);
        }

        AnimationClip clip = anim.GetClip(animName);
        if (clip == null)
        {
            clip = Resources.Load(animPath, typeof(AnimationClip)) as AnimationClip;
            anim.AddClip(clip, animName);
        }

        // A clip at least as long as the requested time plays once in full. A shorter one loops,
        // and a coroutine stops it when the time runs out.
        if (clip.length >= duration)
        {
            anim[animName].wrapMode = WrapMode.Once;
            anim.Play(animName, PlayMode.StopAll);
        }
        else
        {
            anim[animName].wrapMode = WrapMode.Loop;
            // Kept in fields because the coroutine reads them; a later looping call on the same
            // object replaces them.
            this.m_anim = anim;
            this.m_animName = animName;
            StartCoroutine(_PlayForSeconds(duration));
        }
    }

    IEnumerator _PlayForSeconds(float duration)
    {
        m_anim.Play(m_animName, PlayMode.StopAll);
        yield return new WaitForSeconds(duration);
        m_anim.Stop(m_animName);
    }
}
