/*
 * Mock access controller node that only sets its identifier.
 */
namespace HardwarePack.MockSystem.NodeType
{
    public class Controller:MockNodeType
    {
        public override string Id => "AC Controller";
    }
}
