/*
 * A ScriptableObject asset holding four version numbers, with two text formats built from them.
 */
using UnityEngine;

public class GameVersion : ScriptableObject
{
    public int major;
    public int minor;
    public int build;
    public int revision;

    public string FullText
    {
        get
        {
            return "Version: " + major + "." + minor + "." + build + " Build: " + revision;
        }
    }

    public string BundleVersion
    {
        get
        {
            // Unlike FullText, this format leaves out the revision.
            return major + "." + minor + "." + build;
        }
    }
}
