/*
 * Player profile text: three spells packed into one tab-separated serialized member, plus a
 * signature. Each falls back to localized defaults when empty.
 */
using System;
using CodeTitans.JSon;
using UnityEngine;
using ProtoBuf;

[JSonSerializable, ProtoContract]
public class PlayerDetails
{
    /// <summary>
    /// Serialized form of m_spells that always holds exactly three tab-separated slots;
    /// {"a","","c"} becomes "a\t\tc", and slots missing from a shorter array are left empty.
    /// </summary>
    [JSonMember, ProtoMember(1)]
    public string tsukkomi
    {
        get
        {
            string pkspell = string.Empty;
            for (int i = 0; i < 3; ++i)
            {
                if (i > 0)
                    pkspell += "\t";
                if (i < m_spells.Length)
                    pkspell += m_spells[i];
            }
            return pkspell;
        }
        set
        {
            // Parts beyond the third are dropped and missing ones become empty, so "x\ty" gives
            // {"x","y",""}.
            m_spells = new string[3];
            string[] pkspell = value.Split('\t');
            for (int i = 0; i < 3; ++i)
            {
                if (pkspell != null && i < pkspell.Length)
                {
                    m_spells[i] = pkspell[i];
                }
                else
                {
                    m_spells[i] = string.Empty;
                }
            }
        }
    }

    public string[] m_spells = new string[3];

    public string[] Spells
    {
        get
        {
            string[] spells = new string[3];
            for (int i = 0; i < 3; ++i)
            {
                // Empty slots use the keys PINFO_DefaultSpell0 to PINFO_DefaultSpell2 by position;
                // a fresh array is returned, so m_spells is untouched.
                spells[i] = string.IsNullOrEmpty(m_spells[i]) ? Localization.instance.Get("PINFO_DefaultSpell" + i) : m_spells[i];
            }
            return spells;
        }
    }

    [JSonMember, ProtoMember(2)]
    public string signature;
    public string Signature
    {
        get
        {
            // A null or empty signature shows the localized default, while the stored field stays
            // empty.
            return string.IsNullOrEmpty(this.signature) ? Localization.instance.Get("PINFO_DefaultSignature") : this.signature;
        }
        set
        {
            this.signature = value;
        }
    }
}
