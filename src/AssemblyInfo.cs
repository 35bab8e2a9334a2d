using EBEntanglementModule;
using Entanglement.Modularity;

[assembly: EntanglementModuleInfo(typeof(EBEntanglementModule.EBEntanglementModule), BuildInfo.Name, BuildInfo.Version, BuildInfo.Author)]
