// The hosts: Entanglement loads the module, ExplosiveBullets fires each input line's hit.
#:project ../src/EBEntanglementModule.csproj
#:property Nullable=disable
#:property PublishAot=false
using System.Reflection;
using Entanglement.Modularity;
using UnityEngine;

// Instantiating the attribute's module type and calling OnModuleLoaded has to come before the
// loop, because entanglementAction starts out null and invoking it before then would throw.
EntanglementModuleInfo info = Assembly.Load("EBEntanglementModule").GetCustomAttribute<EntanglementModuleInfo>();
((EntanglementModule)Activator.CreateInstance(info.moduleType)).OnModuleLoaded();
Console.WriteLine($"Loaded {info.name} {info.version} by {info.author}");

string line;
while ((line = Console.ReadLine()) != null)
{
    // Each line needs eight space-separated numbers: position x y z, radius, multiplier, then
    // direction x y z, as in "1 2 3 5 2 0 0 1". Fewer numbers or a non-number throws.
    float[] values = Array.ConvertAll(line.Split(), float.Parse);
    ExplosiveBullets.ExplosiveBullets.entanglementAction(new Vector3 { x = values[0], y = values[1], z = values[2] }, values[3], values[4], new Vector3 { x = values[5], y = values[6], z = values[7] });
}
