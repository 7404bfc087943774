/*
 * Forwards a slot number to the three-argument LoadGame, passing false and null.
 */
using main;
using UnityEngine;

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
