// Stand-ins for the asset-store packages the scripts name (Battlehub's integration events and
// VacuumShaders' Terrain To Mesh), which cannot be had here: just what the build needs.
namespace Battlehub.Integration
{
	public class IntegrationArgs
	{
	}
}

namespace VacuumShaders.TerrainToMesh
{
}
