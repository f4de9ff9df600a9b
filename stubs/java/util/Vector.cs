// Stand-in for java.util.Vector, the Java compatibility type of the port: a growable list.
namespace java.util
{
    public class Vector
    {
        public object[] elementData = new object[10];
        
        public int elementCount;
        
        public void  AddElement(object obj)
        {
            if (elementCount == elementData.Length)
            {
                System.Array.Resize(ref elementData, elementData.Length * 2);
            }
            elementData[elementCount++] = obj;
        }
        
        public bool RemoveElement(object obj)
        {
            int index = System.Array.IndexOf(elementData, obj, 0, elementCount);
            if (index < 0)
            {
                return false;
            }
            System.Array.Copy(elementData, index + 1, elementData, index, elementCount - index - 1);
            elementData[--elementCount] = null;
            return true;
        }
        
        public void  RemoveAllElements()
        {
            System.Array.Clear(elementData, 0, elementCount);
            elementCount = 0;
        }
        
        public int Size()
        {
            return elementCount;
        }
        
        /// <summary>
        /// Unlike java.util.Vector, which throws for any index at or past Size(), this stub returns
        /// null for an unused slot below capacity.
        /// </summary>
        public object ElementAt(int index)
        {
            return elementData[index];
        }
    }
}
