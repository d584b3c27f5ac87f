/*
 * Data record naming an asset bundle, its file and prefabs.
 */
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class ResDataRef
{
    public string abName;
    public string abFileName;
    public List<string> prefabs;
    public int type = 1;
}
