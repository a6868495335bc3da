/*
 * Checks that StackContainer.RemoveAll also empties the cells seen through CellContainer and
 * clears their selection. Both are bound as singletons in a DiContainer as the game binds them, so
 * each is resolved once and shares what the container gives it.
 */
using System;
using System.Linq;
using Backpack;
using Xunit;
using Zenject;

namespace Core.Tests
{
    public class BackpackTests
    {
        readonly CellContainer _cells;
        readonly StackContainer _inventory;

        public BackpackTests()
        {
            // Bound as QuestboxInstaller binds them: the game screen selects, the room controller empties.
            var container = new DiContainer();
            container.BindInterfacesAndSelfTo<CellContainer>().AsSingle();
            container.BindInterfacesAndSelfTo<StackContainer>().AsSingle();
            _cells = container.Resolve<CellContainer>();
            _inventory = container.Resolve<StackContainer>();
        }

        int[] Selected()
        {
            // Indices of the selected cells, read through CellContainer.
            return Enumerable.Range(0, _cells.Container.Cells.Length).Where(i => _cells.Container.Cells[i].Selected).ToArray();
        }

        [Fact]
        public void RemoveAllEmptiesTheCellsTheScreenShows()
        {
            // Fills slots 0 and 2 through the inventory, then selects slot 2 through the cell
            // container.
            _inventory.Container.Cells[0].Thing = new Thing("key");
            _inventory.Container.Cells[2].Thing = new Thing("lamp");
            _cells.Select(2);

            _inventory.RemoveAll();

            Assert.All(_cells.Container.Cells, cell => Assert.True(cell.IsEmpty()));
            Assert.Empty(Selected());
        }
    }
}
