// Stand-in for the Mobage SDK (a sign-in and billing service): signs in the user the setting MOBAGE_USER names;
// billing answers unpaid unless a test's own call sets it paid. Answers come on a later frame, as the SDK's dialogs do.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;
using AddDashBoardCallBackLib;
using AddLoginCallBackLib;
using AuthCallBackLib;
using BankTranCmpCallBackLib;
using BankTranDlgCmpCallBackLib;
using DialogCompleteCallBackLib;
using PeopleUserCallBackLib;

// Runs the SDK's answers in the frame after the call, on the engine's frame loop.
public class MobageSDKDriver : MonoBehaviour
{
    private static MobageSDKDriver s_driver;
    private readonly Queue<Action> m_answers = new Queue<Action>();

    internal static void Later(Action answer)
    {
        if (s_driver == null)
        {
            GameObject go = new GameObject("MobageSDK");
            DontDestroyOnLoad(go);
            s_driver = go.AddComponent<MobageSDKDriver>();
        }
        s_driver.m_answers.Enqueue(answer);
    }

    void Update()
    {
        for (int n = m_answers.Count; n > 0; n--) m_answers.Dequeue()();
    }
}

public static class MobagePlatform
{
    private static OnLoginComplete s_onComplete;
    private static OnLoginRequired s_onRequired;

    // The signed-in user's id, null until sign-in completes.
    public static string UserId { get; private set; }

    // Signs in the user MOBAGE_USER names (a numeric id); with none named, the player must sign in first.
    public static void addLoginListener(OnLoginComplete onComplete, OnLoginRequired onRequired, OnLoginCancel onCancel, OnLoginError onError)
    {
        s_onComplete = onComplete;
        s_onRequired = onRequired;
        UserId = null;
        string user = Environment.GetEnvironmentVariable("MOBAGE_USER");
        MobageSDKDriver.Later(() => SignIn(user));
    }

    private static void SignIn(string user)
    {
        if (string.IsNullOrEmpty(user)) { s_onRequired(); return; }
        UserId = user;
        s_onComplete(user);
    }

    public static void addDashBoardListener(OnDashBoardDismiss onDismiss) { }
}

public static class MobagePeople
{
    // Answers the signed-in user with the asked fields; the name comes from MOBAGE_USER_NAME, default "User<id>".
    public static void getCurrentUser(List<string> fields, OnUserSuccess onSuccess, OnUserError onError)
    {
        string id = MobagePlatform.UserId;
        if (id == null)
        {
            MobageSDKDriver.Later(() => onError(new MobageError(401, "No user is signed in")));
            return;
        }
        string name = Environment.GetEnvironmentVariable("MOBAGE_USER_NAME");
        if (string.IsNullOrEmpty(name)) name = "User" + id;
        MobageUser user = new MobageUser();
        user.id = id;
        user.nickname = fields.Contains("nickname") ? name : null;
        user.displayName = fields.Contains("displayName") ? name : null;
        MobageSDKDriver.Later(() => onSuccess(user));
    }
}

public static class MobageAuth
{
    // The signed-in user authorizes the token; the verifier is derived from it.
    public static void authorizeToken(string token, OnAuthSuccess onSuccess, OnAuthError onError)
    {
        if (MobagePlatform.UserId == null || string.IsNullOrEmpty(token))
            MobageSDKDriver.Later(() => onError(new MobageError(401, "The token was not authorized")));
        else
            MobageSDKDriver.Later(() => onSuccess("v-" + token));
    }
}

public static class MobageBankDebit
{
    private static volatile bool s_paidForTest;
    private static readonly ConcurrentDictionary<string, MobageTransaction> s_transactions = new ConcurrentDictionary<string, MobageTransaction>();

    // For tests only: nothing in the program calls this, so every payment stays unpaid unless a test sets it.
    public static void SetPaidForTest(bool paid) { s_paidForTest = paid; }

    // Whether the transaction with this id was paid (read by the server stand-in).
    public static bool IsPaid(string transactionId) { return transactionId != null && s_transactions.ContainsKey(transactionId); }

    internal static int PaidTotal()
    {
        int total = 0;
        foreach (MobageTransaction tx in s_transactions.Values)
            foreach (MobageBillingItem bi in tx.items) total += bi.item.price * bi.quantity;
        return total;
    }

    public static void createTransaction(List<MobageBillingItem> items, string comment, OnTransactionDialogSuccess onSuccess, OnTransactionDialogError onError, OnTransactionDialogCancel onCancel)
    {
        if (!s_paidForTest)
        {
            MobageSDKDriver.Later(() => onError(new MobageError(402, "The payment was not made")));
            return;
        }
        MobageTransaction tx = new MobageTransaction();
        tx.id = Guid.NewGuid().ToString("N");
        tx.items = items.ToArray();
        tx.comment = comment;
        tx.state = "authorized";
        tx.published = tx.updated = Now();
        s_transactions[tx.id] = tx;
        MobageSDKDriver.Later(() => onSuccess(tx));
    }

    public static void openTransaction(string transactionId, OnTransactionSuccess onSuccess, OnTransactionError onError)
    { SetState(transactionId, "open", onSuccess, onError); }

    public static void closeTransaction(string transactionId, OnTransactionSuccess onSuccess, OnTransactionError onError)
    { SetState(transactionId, "closed", onSuccess, onError); }

    private static void SetState(string transactionId, string state, OnTransactionSuccess onSuccess, OnTransactionError onError)
    {
        MobageTransaction tx;
        if (transactionId == null || !s_transactions.TryGetValue(transactionId, out tx))
        {
            MobageSDKDriver.Later(() => onError(new MobageError(404, "No transaction " + transactionId)));
            return;
        }
        tx.state = state;
        tx.updated = Now();
        MobageSDKDriver.Later(() => onSuccess(tx));
    }

    private static string Now() { return DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"); }
}

public static class MobageService
{
    public delegate void OnBalanceSuccess(string message);
    public delegate void OnBalanceError(MobageError error);

    // The balance is the total price of the paid transactions.
    public static void getBalance(OnBalanceSuccess onSuccess, OnBalanceError onError)
    {
        string balance = MobageBankDebit.PaidTotal().ToString();
        MobageSDKDriver.Later(() => onSuccess(balance));
    }

    public static void showBankUI(OnDialogDismiss onDismiss) { MobageSDKDriver.Later(() => onDismiss()); }
}

public static class MobageBalanceButton
{
    public static bool BalanceButtonStatus;

    public static void initWithFrame(Rect r) { BalanceButtonStatus = true; }
    public static void DismissWithFrame() { BalanceButtonStatus = false; }
}

// The platform's menubar is not drawn here: its settings are taken and ignored.
public static class MobageCNService
{
    public static void setMenubarPosition(string p) { }
    public static void setMenubarVisibility(string v) { }
}
