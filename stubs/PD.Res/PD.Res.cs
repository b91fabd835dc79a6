// Stand-in for the PD.Res namespace: src/Battle/FightModule.cs only imports it and uses nothing
// from it.
namespace PD.Res
{
}
