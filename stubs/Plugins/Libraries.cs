// Stand-ins of the library parts that src/ fragments use (tk2d, the UnionAssets event, the SA
// values tween; not the libraries): the called members only, working.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

namespace UnionAssets.FLE
{
    public class CEvent
    {
    }
}

public enum SA_EaseType { linear }

// Moves the position (VectorTo) or the local scale (ScaleTo) of its object over time, then raises
// OnComplete and goes away, taking the object with it if asked.
public class SA_ValuesTween : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;
    bool scale, running;

    public bool DestoryGameObjectOnComplete;
    public event Action OnComplete = delegate { };

    public void VectorTo(Vector3 startVector, Vector3 endVector, float time, SA_EaseType easeType) { Begin(startVector, endVector, time, false); }

    public void ScaleTo(Vector3 startScale, Vector3 endScale, float time, SA_EaseType easeType) { Begin(startScale, endScale, time, true); }

    void Begin(Vector3 start, Vector3 end, float time, bool isScale)
    {
        from = start;
        to = end;
        duration = time;
        scale = isScale;
        elapsed = 0f;
        running = true;
    }

    void Update()
    {
        if (!running)
            return;
        elapsed += Time.deltaTime;
        Vector3 value = Vector3.Lerp(from, to, duration <= 0f ? 1f : elapsed / duration);
        if (scale)
            transform.localScale = value;
        else
            transform.position = value;
        if (elapsed < duration)
            return;
        running = false;
        OnComplete();
        if (DestoryGameObjectOnComplete)
            Destroy(gameObject);
        else
            Destroy(this);
    }
}
