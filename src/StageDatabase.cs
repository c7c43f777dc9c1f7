/*
 * Loads stage definitions from tab-separated text into StageConfig values and looks them up by ID.
 */
using UnityEngine;
using System.Collections.Generic;

public struct StageConfig
{
    public string ID;
    public string Root;
    public string Grids;

    public static StageConfig Invalid = new StageConfig() { ID = "invalid" };
}
    
    
public class StageDatabase
{
    public bool IsLoaded{ get; private set; }
    List<StageConfig> _configs;

    public void ParseConfig(string config)
    {
        _configs = new List<StageConfig>();
        var data = new CSVData(config, '\t');
        for (int i = 0; i < data.Count; ++i) {

            var s = new StageConfig() {
                ID = data.GetString(i, "ID"),
                Root = data.GetString(i, "Root"),
                Grids = data.GetString(i, "Grids"),
            };

            // Rows whose ID is "invalid" are dropped.
            if (s.ID != StageConfig.Invalid.ID) {
                _configs.Add(s);
            }
        }
        
        IsLoaded = true;
    }
    
    /// <summary>
    /// ParseConfig must run first, because _configs is null until then. An unknown id yields
    /// default(StageConfig) with a null ID, not Invalid.
    /// </summary>
    public StageConfig GetConfig(string id)
    {
        return _configs.Find((c)=>c.ID == id);
    }
    public List<StageConfig> GetAllConfigs()
    {
        // Returns a new list, so callers can change it without touching the stored configs.
        return new List<StageConfig>(_configs);
    }
}
