// Stand-in for the Mobage SDK (a sign-in and billing service): its data types, callback types and namespaces.
namespace Mobage { }
namespace MobageUnitySDK { }
namespace AddWallPostCallBackLib { }

namespace AddLoginCallBackLib
{
    public delegate void OnLoginComplete(string userId);
    public delegate void OnLoginRequired();
    public delegate void OnLoginCancel();
    public delegate void OnLoginError(MobageError error);
}

namespace AddDashBoardCallBackLib { public delegate void OnDashBoardDismiss(); }

namespace PeopleUserCallBackLib
{
    public delegate void OnUserSuccess(MobageUser user);
    public delegate void OnUserError(MobageError error);
}

namespace AuthCallBackLib
{
    public delegate void OnAuthSuccess(string verifier);
    public delegate void OnAuthError(MobageError error);
}

namespace BankTranDlgCmpCallBackLib
{
    public delegate void OnTransactionDialogSuccess(MobageTransaction transaction);
    public delegate void OnTransactionDialogError(MobageError error);
    public delegate void OnTransactionDialogCancel();
}

namespace BankTranCmpCallBackLib
{
    public delegate void OnTransactionSuccess(MobageTransaction transaction);
    public delegate void OnTransactionError(MobageError error);
}

namespace DialogCompleteCallBackLib { public delegate void OnDialogDismiss(); }

public class MobageError
{
    public int code;
    public string description;

    public MobageError(int code, string description)
    {
        this.code = code;
        this.description = description;
    }
}

public class MobageUser
{
    public string id, nickname, displayName;
}

public class MobageItemData
{
    public string id, name, description, imageUrl;
    public int price;
}

public class MobageBillingItem
{
    public int quantity;
    public MobageItemData item = new MobageItemData();
}

public class MobageTransaction
{
    public string id, comment, state, published, updated;
    public MobageBillingItem[] items;
}
