#!/usr/bin/env python3
"""Stand-in for the Solution Center's Guardian web service (a service-administration server, not rebuilt).

A SOAP 1.1 responder (BasicHttpBinding, transport security: HTTPS with the certificate and key given) on 127.0.0.1
that answers the operations the client's WebServices/Guardian.cs calls, shaped as GuardianWebService/GuardianWSClient.cs's
contracts expect:
  PingService     -> the server's clock in milliseconds (a long);
  GetServiceInfo  -> a ServiceInfoResponse (the contract carries no members).
Any other operation answers a SOAP fault. The security token is not checked: sign-in is not rebuilt.
Usage: python3 stubs/guardian/guardian.py [port [certfile keyfile]]   (default 8081; endpoint path /BrideVanSolutionCenter/Guardian)
The certificate is one for 127.0.0.1 that the caller trusts, for example one made with
  openssl req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 -keyout guardian.key -out guardian.pem
Without them it answers plain HTTP, which the client refuses (its token is never sent in clear).
"""
import ssl
import sys
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.etree import ElementTree

SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/"
SERVICE_NS = "http://BrideVan.SolutionCenter"
GUARDIAN_NS = "http://schemas.datacontract.org/2004/07/BrideVan.SolutionCenter.WebServices.Guardian"
ENVELOPE = '<s:Envelope xmlns:s="%s"><s:Body>%%s</s:Body></s:Envelope>' % SOAP_NS

OPERATIONS = {
    "PingService": lambda: "<PingServiceResult>%d</PingServiceResult>" % int(time.time() * 1000),
    "GetServiceInfo": lambda: '<GetServiceInfoResult xmlns:a="%s"/>' % GUARDIAN_NS,
}


class GuardianHandler(BaseHTTPRequestHandler):
    def do_POST(self):
        try:
            body = ElementTree.fromstring(self.rfile.read(int(self.headers.get("Content-Length", 0))))
            request = body.find("{%s}Body" % SOAP_NS)[0]
            namespace, operation = request.tag[1:].split("}")
            if namespace != SERVICE_NS or operation not in OPERATIONS:
                raise ValueError("The operation %s is not supported by the Guardian stand-in." % operation)
            content = '<%sResponse xmlns="%s">%s</%sResponse>' % (operation, SERVICE_NS, OPERATIONS[operation](), operation)
            self.reply(200, ENVELOPE % content)
        except Exception as error:
            fault = "<s:Fault><faultcode>s:Client</faultcode><faultstring>%s</faultstring></s:Fault>" % str(error).replace("&", "&amp;").replace("<", "&lt;")
            self.reply(500, ENVELOPE % fault)

    def reply(self, status, text):
        data = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8081), GuardianHandler)
    if len(sys.argv) > 3:
        context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        context.load_cert_chain(sys.argv[2], sys.argv[3])
        server.socket = context.wrap_socket(server.socket, server_side=True, do_handshake_on_connect=False)
    server.serve_forever()
