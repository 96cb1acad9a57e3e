/*
 * Holds a reply in JSON-RPC 2.0 shape. The constructor always sets jsonrpc to "2.0", and the
 * lowercase public fields match that standard's member names.
 */
namespace Crestron.CRPC.Common
{
    public class JSONRPCResponse
    {
        public string jsonrpc;
        public object result;
        public object error;
        public int id;

        public JSONRPCResponse(object res, object err, int Id)
        {
            jsonrpc = "2.0";

            result = res;
            error = err;
            id = Id;


        }


    }
}
