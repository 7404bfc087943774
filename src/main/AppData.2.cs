using main;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace main
{
public partial class AppData
{
    public void LoadGame(int slot)
    {
                this.LoadGame(slot, false, null);
    }
}
}
