/*
 * Gives callers one reusable handle on the detection service: Service builds an EPDServiceClient
 * on its first read and returns that same object on every later read of this instance.
 */
using Torrozo.Core.Util;
using Torrozo.Core.WCF;
using EPInterface.Data;
using EPInterface.Datas;

namespace EPInterface
{
    public class EPDClient : Singleton<EPDClient>
    {
        private IEPDService _service;

        public IEPDService Service
        {
            get
            {
                if (_service == null)
                {
                    _service = new EPDServiceClient();
                }
                return _service;
            }
        }
    }
}
