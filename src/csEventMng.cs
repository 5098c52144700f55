using UnityEngine;
using System.Collections;

/// <summary>
/// Tracks active events as a set; the table is static, so it is shared by every instance.
/// </summary>
public class csEventMng : MonoBehaviour
{
    private static GameObject g_Inst = null;
    static Hashtable m_HtEvent = new Hashtable();

    public static GameObject GetInstance()
    {
        // Builds the holder object lazily on first request.
        if (g_Inst == null)
        {
            g_Inst = new GameObject();
            g_Inst.name = "EventMng";
            g_Inst.AddComponent<csEventMng>();
        }
        
        return g_Inst;        
    }

    void Awake()
    {
        // Awake runs inside AddComponent, so the table is cleared when the holder is made,
        // before the caller can add an event.
        m_HtEvent.Clear();
    }

    public void AddEvent(csFlagDef.en_EVENT_KIND kind)
    {
        // Duplicates are skipped because Hashtable.Add would throw on an existing key.
        if (m_HtEvent.ContainsKey(kind) == false)
        {
            m_HtEvent.Add(kind, kind);
        }
    }

    public bool IsEvent()
    {
        if (m_HtEvent.Count == 0)
            return false;

        return true;
    }

    public bool HaveEvent(csFlagDef.en_EVENT_KIND  kind)
    {
        return m_HtEvent.ContainsKey(kind);
    }

    public void DeleteEvent(csFlagDef.en_EVENT_KIND kind)
    {
        m_HtEvent.Remove(kind);
    }
}
