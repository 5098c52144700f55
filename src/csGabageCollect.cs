/*
 * Forces a managed garbage collection every m_fDelayTime seconds of scaled game time, 20 by
 * default, timed from Start.
 */
using UnityEngine;
using System;

public class csGabageCollect : MonoBehaviour
{
    public float m_fDelayTime = 20;
    private float m_fStartTime;

    void Start()
    {
        m_fStartTime = Time.time;
    }

    void Update()
    {
        if ((Time.time - m_fStartTime) >= m_fDelayTime)
        {
            m_fStartTime = Time.time;
            GC.Collect();
        }
    }
}
