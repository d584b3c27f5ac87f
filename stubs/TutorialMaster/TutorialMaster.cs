// Stand-in for the Tutorial Master plug-in (HardCodeLab.TutorialMaster): so far only its namespace, which
// WeaponConfigurationData imports.
namespace HardCodeLab.TutorialMaster
{
}
