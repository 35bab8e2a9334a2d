/*
 * The tests capture Console output, which is the only trace the stub explosion leaves. The first
 * test loads the module through its assembly attribute, fires entanglementAction and expects
 * exactly one explosion line. The second test feeds the handler a short payload and a NaN radius
 * and expects nothing to be printed.
 */
using System;
using System.IO;
using System.Reflection;
using EBEntanglementModule;
using Entanglement.Modularity;
using Entanglement.Network;
using UnityEngine;
using Xunit;

public class ModuleTests
{
    [Fact]
    public void LoadedModuleSendsExplosionThatIsSetOff()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        EntanglementModuleInfo info = typeof(BuildInfo).Assembly.GetCustomAttribute<EntanglementModuleInfo>();
        ((EntanglementModule)Activator.CreateInstance(info.moduleType)).OnModuleLoaded();
        ExplosiveBullets.ExplosiveBullets.entanglementAction(new Vector3 { x = 1, y = 2, z = 3 }, 5, 2, new Vector3 { z = 1 });
        // The direction's x and y were never set, so they default to 0 and print as "(0, 0, 1)".
        Assert.Equal("Explosion at (1, 2, 3), radius 5, multiplier 2, direction (0, 0, 1)", output.ToString().Trim());
    }

    [Fact]
    public void ShortOrNaNMessageIsDropped()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        ExplosiveBulletsHandler handler = new ExplosiveBulletsHandler();
        // Eight 4-byte floats, for the two vectors and two scalars, take 32 bytes, so 31 bytes is
        // one short.
        handler.HandleMessage(new NetworkMessage { messageData = new byte[31] }, 0);
        // The round trip keeps every field at zero except radius, so the NaN alone has to cause
        // the drop.
        handler.HandleMessage(handler.CreateMessage(new ExplosiveBulletsMessageData { radius = float.NaN }), 0);
        Assert.Empty(output.ToString());
    }
}
