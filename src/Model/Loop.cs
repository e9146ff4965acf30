/*
 * Abstract base for loop nodes that adds a second child, Child2, which DoWhile and For generate as
 * the loop body; setting it makes this node its Parent.
 */
namespace Structogram.Model
{
    public abstract class Loop : StructogramModel
    {
        protected StructogramModel child2;
        public Loop(int id)
            : base(id)
        {

        }
        /* Ciklus gyermekének beállítása/lekérdezése */
        public StructogramModel Child2
        {
            get { return child2; }
            set
            {
                child2 = value;
                if (child2 != null)
                {
                    child2.Parent = this;
                }
            }
        }
    }
}
