/*
 * Checks that DesignerObjectCollection keeps its order through Add, AddRange, Insert, Remove,
 * CopyTo and enumeration.
 */
using Xunit;

namespace evrilix.ListLabel11.Tests
{
	public class DesignerObjectCollectionTests
	{
		[Fact]
		public void KeepsItsObjectsInOrder()
		{
			DesignerObject a = new DesignerObject(), b = new DesignerObject(), c = new DesignerObject();
			DesignerObjectCollection collection = new DesignerObjectCollection();
			collection.Add(a);
			collection.AddRange(new DesignerObject[] { c });
			// Inserting at 1 puts b between a and c, giving a, b, c; after b is removed the copy
			// holds a, c, which CopyTo writes from index 1.
			collection.Insert(1, b);
			DesignerObjectCollection copy = new DesignerObjectCollection();
			copy.AddRange(collection);
			Assert.Equal(1, copy.IndexOf(b));
			copy.Remove(b);
			Assert.False(copy.Contains(b));
			DesignerObject[] array = new DesignerObject[3];
			copy.CopyTo(array, 1);
			Assert.Equal(new DesignerObject[] { null, a, c }, array);
			int i = 0;
			foreach (DesignerObject o in collection) Assert.Same(collection[i++], o);
			Assert.Equal(3, i);
		}
	}
}
