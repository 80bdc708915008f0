using EvvoNor.Enity;
using Xunit;

namespace EvvoNor.Tests
{
    /// <summary>
    /// What the EvvoNor.ActionView action dialogs rely on in the entity model.
    /// </summary>
    public class ActionPairingTests
    {
        [Fact]
        public void EditedActionFindsItsSourceBySavedCodeAndTheSourceKindNamesItsDialog()
        {
            // NormalAction 保存 SourceID = source.Code，编辑时按这个编号找回同一个动作源
            var list = EntityProgramList.CreateEnity(0, 0, "W1");
            EntityProgramList.All.Add(list);
            try
            {
                Assert.Same(list, ActionHelper.GetActionSourceByCode(list.Code));
                Assert.Null(ActionHelper.GetActionSourceByCode(list.Code + "#"));
                // 设计器按源的 ActionType 找对话框：ProgramListAction 用的是 ProgramList
                Assert.Equal(ActionSourceType.ProgramList, ((IActionSource)list).ActionType);
            }
            finally
            {
                EntityProgramList.All.Remove(list);
            }
        }
    }
}
