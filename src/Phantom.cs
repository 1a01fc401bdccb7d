/*
 * Holds a PhantomJS flag and methods with empty bodies. GetAdOrder returns 0 for any URL.
 */
namespace DalmeRex
{
    public class Phantom
    {
        public bool PhantomJS = false;

        public void init()
        {

        }

        public void PhantomJS_close()
        {

        }

        public void searchKeyword(string keyword)
        {

        }

        public void clickSite()
        {


        }

        public int GetAdOrder(string _url)
        {
            return 0;

        }

    }
}
