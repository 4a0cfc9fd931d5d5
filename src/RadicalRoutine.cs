using System.Collections;

/// <summary>
/// Runs a coroutine that may yield CoroutineReturn objects, waiting a frame at a time until each
/// is finished. Other yields pass through.
/// </summary>
public static class RadicalRoutine
{
    public static IEnumerator Run(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
            CoroutineReturn cr = routine.Current as CoroutineReturn;
            if (cr == null)
            {
                yield return routine.Current;
                continue;
            }
            while (!cr.finished)
            {
                yield return null;
            }
        }
    }
}
