/*
 * Shows the player's Mobage currency balance in a label and keeps it current while the view is
 * active. Awake publishes the instance and, only when the MOBAGE flag is set, gets or adds a
 * MyTimer with OnTimeEvent as its callback. OnEnable starts that timer and OnDisable stops it.
 * Each tick calls getBalance, whose success callback writes the balance text.
 */
using UnityEngine;


public class BalanceViewController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so the last instance to wake wins, and it stays null until one does.
    /// </summary>
    private static BalanceViewController m_instance;


    //=====Public=====
    public UILabel m_labBalanceTitle;
    public UILabel m_labBalanceValue;
    //=====Private===
    MyTimer m_myTimer;
    int m_times;

    public static BalanceViewController Instance
    {
        get 
        {
            return m_instance;
        }
    }

    void Awake()
    {
        m_instance = this;
        if (Singleton<GameDefine>.ins.MOBAGE)
        {
            m_myTimer = gameObject.GetComponent<MyTimer>();
            if (m_myTimer == null)
            {
                m_myTimer = gameObject.AddComponent<MyTimer>();
            }
            // Unity runs Awake before OnEnable, so the timer already exists when OnEnable starts
            // it.
            m_myTimer.Initiate(3f, new MyTimer.TimedEvent(OnTimeEvent));
        }
    }

    void Start()
    {
        // Placeholder shown until the first successful balance reply; errors leave it unchanged.
        m_labBalanceValue.text = "-";

        m_labBalanceTitle.text = Localization.instance.Get("STORE_AndroidMB");


    }

    void OnEnable()
    {
        if (Singleton<GameDefine>.ins.MOBAGE)
        {
            LoopCallGetBalance();
        }
    }

    void OnDisable()
    {
        Debug.Log("FUN >>> OnDisable");
        if (Singleton<GameDefine>.ins.MOBAGE)
        {
            if (m_myTimer != null && m_myTimer.IsRun())
            {
                m_myTimer.StopRun();
            }
        }
        
    }

    public void getBalance()
    {
        MobageService.getBalance(OnGetBalanceSuccess, OnGetBalanceError);
    }

    void OnGetBalanceSuccess(string message)
    {
        Debug.Log("FUN >>> OnGetBalanceSuccess");
        Debug.Log("message = " + message);

        // Keeps only the text before the first comma, e.g. "250,xyz" becomes "250"; a reply
        // without commas is shown whole.
        m_labBalanceValue.text = message.Split(',')[0];
    }

    void OnGetBalanceError(MobageError error)
    {

        Debug.Log("FUN >>> OnGetBalanceError");
    }

    void OnIconClick(GameObject go)
    {

        if (Singleton<GameDefine>.ins.MOBAGE)
        {
            MobageClient.Instance.showBankUI();
        }

    }

    void OnTimeEvent()
    {
        if (Singleton<GameDefine>.ins.MOBAGE)
        {
            getBalance();
        }
        m_times++;
    }

    public void LoopCallGetBalance()
    {
        m_times = 0;
        // Without MOBAGE the timer is never created, so this call does nothing.
        if (m_myTimer != null)
        {
            if (!m_myTimer.IsRun())
            {
                m_myTimer.StartRun();
            }
        }
    }
    
}
