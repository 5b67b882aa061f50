/*
 * Pairs an integer port with a string identifier, both set at construction.
 */
namespace GalnoNex.DalvaTor
{
    class dev_holder
    {
        public int port;
        public string identifier;

        public dev_holder(int p, string i)
        {
            this.port = p;
            this.identifier = i;
        }
    }
}
