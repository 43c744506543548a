// Stand-in for the five data-table assets (ScriptableObjects) that Unity's inspector assigns to RootGame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class DataTables
    {
        public static void Assign(RootGame rootGame)
        {
            rootGame.cashUpgrades = Load<CashUpgrades, CashUpgradesData>();
            rootGame.sagesUpgrages = Load<SagesUpgrades, SagesUpgradesData>();
            rootGame.trophiesAC = Load<TrophiesAC, TrophiesACData>();
            rootGame.trophiesCT = Load<TrophiesCT, TrophiesCTData>();
            rootGame.partnerSkills = Load<PartnerSkills, PartnerSkillsData>();
        }

        // Data/<asset>.tsv: a header of row property names, then one tab-separated line per row.
        private static TAsset Load<TAsset, TRow>() where TAsset : ScriptableObject where TRow : new()
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", typeof(TAsset).Name + ".tsv"));
            string[] header = lines[0].Split('\t');
            var rows = new List<TRow>();
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length == 0)
                    continue;
                string[] cells = lines[i].Split('\t');
                var row = new TRow();
                for (int c = 0; c < header.Length; c++)
                {
                    var property = typeof(TRow).GetProperty(header[c]);
                    property.SetValue(row, Convert.ChangeType(cells[c], property.PropertyType, CultureInfo.InvariantCulture));
                }
                rows.Add(row);
            }
            TAsset asset = ScriptableObject.CreateInstance<TAsset>();
            typeof(TAsset).GetField("dataArray").SetValue(asset, rows.ToArray());
            return asset;
        }
    }
}
