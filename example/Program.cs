// The start: does Unity's part for the game's first scene and no more. It creates the root objects
// whose scripts Unity would start, joins DataManager.getObjUse as the scene does, steps frames until
// DataManager has loaded every table and called StepMainScreen, and prints what the game logged
// and how many rows each table gave. No UI tree is built: scenes are not written.
using System;
using System.Collections;
using UnityEngine;

class Program
{
    static int Main()
    {
        var dataManagerObj = new GameObject("DataManager");
        var allNeedObj = new GameObject("AllNeedObj");
        var mainCamera = new GameObject("Main Camera");
        mainCamera.AddComponent<AudioSource>();
        var soundManager = mainCamera.AddComponent<SoundManager>();
        var getObjUse = allNeedObj.AddComponent<GetObjUse>();
        getObjUse.soundManager = soundManager;
        var dataManager = dataManagerObj.AddComponent<DataManager>();
        dataManager.getObjUse = getObjUse;

        // The last table sets cardgainDictionary right before StepMainScreen runs in the same frame.
        UnityHost.RunUntil(() => dataManager.cardgainDictionary != null, 10f);

        Console.WriteLine("---- rows per table ----");
        var rows = new (string table, ICollection items)[]
        {
            ("text_editor", dataManager.allTextEditorsDictionary),
            ("asteriodidifficult", dataManager.asteriodidifficults),
            ("battleskilllist", dataManager.battleskilllistsDictionary),
            ("asterioidsizearea", dataManager.asterioidsizeareas),
            ("tool_item", dataManager._itemlistArray?.items),
            ("battlepre", dataManager.battlePreDictionary),
            ("battleindex", dataManager.BattleindexDictionary),
            ("shielditem", dataManager.ShielditemDictionary),
            ("guide", dataManager.guideDictionary),
            ("cardgain", dataManager.cardgainDictionary),
        };
        int loaded = 0;
        foreach (var row in rows)
        {
            int count = row.items == null ? 0 : row.items.Count;
            if (count > 0) loaded++;
            Console.WriteLine($"{row.table,-20} {count}");
        }
        var player = PlayerData.GetInstance();
        Console.WriteLine($"PlayerData: {player.allShieldSkillItems.Count} skills, {player.GetAllShieldItem().Count} shields, " +
                          $"{player.GetCardGainEntityDictionary().Count} cards");
        Console.WriteLine(loaded == rows.Length ? "all ten tables loaded" : $"only {loaded} of ten tables loaded");
        return loaded == rows.Length && UnityHost.Exceptions.Count == 0 ? 0 : 1;
    }
}
