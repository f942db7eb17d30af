using UnityEngine;
using Xunit;

namespace Zalmera.Tests
{
    public class Job01PickTests
    {
        [Fact]
        public void PropDraggedFromOneSlotIntoAnother()
        {
            Container a = null, b = null;
            PickController prop = null;
            House.Start(() =>
            {
                a = House.Slot("A", new Vector2(-3, 0), TagName.WallTable, null, 5);
                b = House.Slot("B", new Vector2(3, 0), TagName.WallTable, null, 7);
                prop = House.Prop("Cup", new Vector2(-3, 0), a.transform);
            });
            string log = "";
            prop.OnWasRemoved += c => log += "removed " + c.name + ";";
            prop.OnWasAccepted += c => log += "accepted " + c.name + ";";
            House.Drag(new Vector2(-3, 0.2f), new Vector2(3.1f, 0.3f));
            Assert.Equal("removed A;accepted B;", log);
            Assert.Equal(b.transform, prop.transform.parent);
            Assert.Equal(Vector3.zero, prop.transform.localPosition);
            Assert.Equal(7, prop.MainSprite.sortingOrder);
            Assert.Empty(Host.Exceptions);
        }
    }
}
