/*
 * Handles server pushes: each handler forwards the JsonObject to its SignalSlot signal, and some
 * first write it into PlayerInfoManager's local player. onPlayer replaces the player whole, while
 * the change pushes go through FireChange, which parses the push as a RespPlayerChange and merges
 * it by ApplyChange. ApplyChange patches the profile, maids, items and alchemy pots, matching them
 * by id or configid, and CopySetFields copies only the fields a change set, by reflection on
 * matching names and types. A handler that updates the player does so before its signal fires, and
 * the signal fires even when the push is an error.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SimpleJson;
using UnityEngine;

/// <summary>
/// Handlers of the server pushes, bound by WWWConnect to the route in "_r". Each updates
/// PlayerInfoManager and fires the signal that the waiting request registered.
/// </summary>
public class WWWCallback : MonoSingleton<WWWCallback>
{
    /// <summary>
    /// On success the whole local player is rebuilt from the "player" member; on an error the old
    /// player stays and listeners still get the data.
    /// </summary>
    [RequestHandler("onPlayer")]
    public void OnPlayer(JsonObject data)
    {
        if (!data.IsError())
        {
            Singleton<PlayerInfoManager>.ins.LocalPlayer = data["player"].ToString().FromJSonString<PlayerInfo>();
        }
        Singleton<SignalSlot>.ins.Fire(E_SignalType.OnPlayer, data);
    }

    [RequestHandler("onPlayerChange")]
    public void OnPlayerChange(JsonObject data)
    {
        FireChange(E_SignalType.OnPlayerChange, data);
    }

    /// <summary>
    /// This push and the next three only forward their data to a signal; the local player is left
    /// as it is.
    /// </summary>
    [RequestHandler("onSocBossList")]
    public void OnSocBossList(JsonObject data)
    {
        Singleton<SignalSlot>.ins.Fire(E_SignalType.OnListAB, data);
    }

    [RequestHandler("onFPEX")]
    public void OnFPEX(JsonObject data)
    {
        Singleton<SignalSlot>.ins.Fire(E_SignalType.OnGetFPEX, data);
    }

    [RequestHandler("onLoginInfo")]
    public void OnLoginInfo(JsonObject data)
    {
        Singleton<SignalSlot>.ins.Fire(E_SignalType.OnGetLoginInfo, data);
    }

    [RequestHandler("onAchievementList")]
    public void OnAchievementList(JsonObject data)
    {
        Singleton<SignalSlot>.ins.Fire(E_SignalType.OnRefreshAchievement, data);
    }

    /// <summary>
    /// The reward of a claimed achievement, a player change like onPlayerChange's.
    /// </summary>
    [RequestHandler("onAchievementReward")]
    public void OnAchievementReward(JsonObject data)
    {
        FireChange(E_SignalType.OnClaimAchievement, data);
    }

    /// <summary>
    /// The killer of a boss, a FriendInfo at top level.
    /// </summary>
    [RequestHandler("onSocBossKiller")]
    public void OnSocBossKiller(JsonObject data)
    {
        Singleton<SignalSlot>.ins.Fire(E_SignalType.OnKillerInfoAB, data);
    }

    // An attack, a forced revive and a reward each carry what they changed (a RespPlayerChange at top level).
    [RequestHandler("onSocBossAttack")]
    public void OnSocBossAttack(JsonObject data)
    {
        FireChange(E_SignalType.OnAttackAB, data);
    }

    [RequestHandler("onSocBossRebirth")]
    public void OnSocBossRebirth(JsonObject data)
    {
        FireChange(E_SignalType.OnForceReLiveAB, data);
    }

    [RequestHandler("onSocBossReward")]
    public void OnSocBossReward(JsonObject data)
    {
        FireChange(E_SignalType.OnRewardAB, data);
    }

    /// <summary>
    /// The whole push is parsed as one RespPlayerChange, so listeners of the signal already see the
    /// merged player; an error push skips the merge but still fires.
    /// </summary>
    private static void FireChange(E_SignalType signal, JsonObject data)
    {
        if (!data.IsError())
        {
            ApplyChange(data.ToString().FromJSonString<RespPlayerChange>());
        }
        Singleton<SignalSlot>.ins.Fire(signal, data);
    }

    /// <summary>
    /// Writes a change push into the local player: set fields replace, adds append, dels remove.
    /// </summary>
    public static void ApplyChange(RespPlayerChange change)
    {
        // With no local player yet, the change is dropped; FireChange still fires its signal.
        PlayerInfo player = Singleton<PlayerInfoManager>.ins.LocalPlayer;
        if (player == null)
        {
            return;
        }
        // A change with no profile leaves the profile untouched; otherwise only its set fields are
        // copied.
        if (change.profile != null)
        {
            CopySetFields(change.profile, player.profile);
        }
        // Adds run before mods and dels run last, so an id both added and deleted in one change
        // ends up removed.
        List<MaidInfo> maids = new List<MaidInfo>(player.maids);
        foreach (RespMaidChange m in change.maids_add ?? new RespMaidChange[0])
        {
            MaidInfo maid = new MaidInfo();
            CopySetFields(m, maid);
            maids.Add(maid);
        }
        foreach (RespMaidChange m in change.maids_mod ?? new RespMaidChange[0])
        {
            MaidInfo maid = maids.Find(x => x.id == m.id);
            if (maid != null)
            {
                CopySetFields(m, maid);
                // Only modified maids get ClearCacheInfo; added maids are new objects.
                maid.ClearCacheInfo();
            }
        }
        maids.RemoveAll(x => Array.IndexOf(change.maids_del ?? new long[0], x.id) >= 0);
        player.maids = maids.ToArray();

        List<ItemInfo> items = new List<ItemInfo>(player.items);
        // Added and modified items are treated alike: both are matched by configid, so an add for
        // a configid already held updates it instead of adding a duplicate.
        List<RespItemChange> itemChanges = new List<RespItemChange>(change.items_add ?? new RespItemChange[0]);
        itemChanges.AddRange(change.items_mod ?? new RespItemChange[0]);
        foreach (RespItemChange c in itemChanges)
        {
            ItemInfo item = items.Find(x => x.configid == c.configid);
            if (item == null)
            {
                item = new ItemInfo();
                item.configid = c.configid;
                items.Add(item);
            }
            // An amount of -1 keeps the held amount; a newly created item given -1 keeps
            // ItemInfo's default amount.
            if (c.amount != -1)
            {
                item.amount = c.amount;
            }
        }
        items.RemoveAll(x => Array.IndexOf(change.items_del ?? new int[0], x.configid) >= 0);
        player.items = items.ToArray();

        List<AlchemyPotInfo> pots = new List<AlchemyPotInfo>(player.pots);
        foreach (RespPotChange p in change.pots ?? new RespPotChange[0])
        {
            // A pot with an unknown id is added as a new AlchemyPotInfo and filled from the change
            // below.
            AlchemyPotInfo pot = pots.Find(x => x.id == p.id);
            if (pot == null)
            {
                pot = new AlchemyPotInfo();
                pots.Add(pot);
            }
            CopySetFields(p, pot);
            if (p.currentFormulation != -1)
            {
                pot.currentFormulation = p.currentFormulation;
            }
        }
        player.pots = pots.ToArray();
    }

    // Copies each public field that the change set (not -1, null or empty) to the member of the same name.
    private static void CopySetFields(object from, object to)
    {
        // GetFields lists only the change's public fields, so values kept in properties are never
        // copied.
        foreach (FieldInfo field in from.GetType().GetFields())
        {
            object value = field.GetValue(from);
            // A value counts as unset when it is null, an int or long -1, or an empty string; so a
            // level of 0 is copied, but no change can set a field to -1 or to an empty string.
            if (value == null || value.Equals(-1) || value.Equals(-1L) || value.Equals(string.Empty))
            {
                continue;
            }
            // The target is matched by name: a field of exactly the same type first, else a
            // writable property of that type; a member that matches neither is skipped silently.
            FieldInfo toField = to.GetType().GetField(field.Name);
            PropertyInfo toProperty = to.GetType().GetProperty(field.Name);
            if (toField != null && toField.FieldType == field.FieldType)
            {
                toField.SetValue(to, value);
            }
            else if (toProperty != null && toProperty.CanWrite && toProperty.PropertyType == field.FieldType)
            {
                toProperty.SetValue(to, value, null);
            }
        }
    }
}
