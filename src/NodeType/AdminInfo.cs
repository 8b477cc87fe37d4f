/*
 * Mock admin info node that only sets its identifier.
 */
namespace HardwarePack.MockSystem.NodeType
{
	public class AdminInfo:MockNodeType
	{
		public override string Id => "System Admin Info";
	}
}
