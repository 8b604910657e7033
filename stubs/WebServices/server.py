# Stand-in for the two web services the WebSync tools call: eCentral "services2" (urn:services2, at
# /services/services2) and Labnet "IdentPelnero" (urn:IdentPelnero, at /services/IdentPelnero).
# A small SOAP 1.1 server (document/literal, as the proxies send it) that keeps what it is sent in a
# JSON state file and answers from it. The practice reaches it through [Ident] IdentWebServiceURL and
# [Ident] LabcaseWebServiceURL of PELNERO.INI.
#
#   python3 server.py PORT STATE.json [PID]
#
# With PID it stops when that process has ended.
#
# The state file may be written before the start: "accounts" {user: password} are the eCentral
# sign-ins; "labs" {labId: {"name", "username", "password", "balance"}} the Labnet labs; under
# "pending" {user: {"payments"|"requests"|"updates": [rows], "confirmed": [appointment ids]}} wait
# the downloads, each handed out once; "versions" {software: version} the updates on offer.
import json, os, sys, threading, time
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

SOAP = 'http://schemas.xmlsoap.org/soap/envelope/'
NAMESPACES = {'/services/services2': 'urn:services2', '/services/IdentPelnero': 'urn:IdentPelnero'}
COMM_TYPES = ['email', 'text_messaging', 'postcards', 'voice_messaging']
DOWNLOADS = {'downloadPaymentInformation': ('payments', 'payment'),
             'downloadPatientRequestedAccountInformation': ('requests', 'request'),
             'downloadUpdatedPatientInformation': ('updates', 'update')}
lock = threading.Lock()


class Fault(Exception):
    pass


def load():
    try:
        with open(STATE) as f:
            return json.load(f)
    except (OSError, ValueError):
        return {}


def save(state):
    with open(STATE, 'w') as f:
        json.dump(state, f, indent=1)


def rows_xml(root, item, rows):
    return '<%s>%s</%s>' % (root, ''.join('<%s>%s</%s>' % (item, ''.join(
        '<%s>%s</%s>' % (k, escape(str(v)), k) for k, v in row.items()), item) for row in rows), root)


def signed_in(state, a):
    if state.get('accounts', {}).get(a.get('username')) != a.get('password') or not a.get('username'):
        raise Fault('Invalid username or password.')
    return a['username']


def services2(state, op, a):
    if op == 'verifyAccount':
        return state.get('accounts', {}).get(a.get('username')) == a.get('password') and bool(a.get('username'))
    user = signed_in(state, a)
    pending = state.setdefault('pending', {}).setdefault(user, {})
    if op == 'getCommTypesEnabledStatus':
        enabled = state.setdefault('commTypes', {}).get(user, {})
        return '<root>%s</root>' % ''.join('<comm_type name="%s">%s</comm_type>' % (
            name, 'true' if enabled.get(name) else 'false') for name in COMM_TYPES)
    if op == 'setCommTypesEnabledStatus':
        enabled = state.setdefault('commTypes', {}).setdefault(user, {})
        for element in ET.fromstring(a['xml']).iter('comm_type'):
            enabled[element.get('name')] = (element.text or '').strip().lower() == 'true'
            if element.get('timezone') is not None:
                enabled[element.get('name') + '_timezone'] = element.get('timezone')
        return True
    if op == 'getConfirmedAppointments':
        ids = pending.pop('confirmed', [])
        return '<appointments>%s</appointments>' % ''.join('<appointment_id>%d</appointment_id>' % i for i in ids)
    if op in DOWNLOADS:
        key, item = DOWNLOADS[op]
        rows = pending.pop(key, [])
        return rows_xml(key, item, rows) if rows else ''
    if op == 'checkAvailableUpdates':
        return str(state.get('versions', {}).get(a.get('software'), ''))
    if op == 'uploadQuestionnaires':
        state.setdefault('questionnaires', {})[user] = a.get('questionnaires', '')
        return True
    if op == 'downloadQuestionnaireResponseSets':
        return ('base64', state.get('questionnaires', {}).get(user, ''))
    raise Fault('No operation ' + op)


def labnet(state, op, a):
    user = signed_in(state, {'username': a.get('identUsername'), 'password': a.get('identPassword')})
    labs = state.setdefault('labs', {})
    cases = state.setdefault('labCases', [])
    if op == 'getRegisteredLabList':
        return rows_xml('labs', 'lab', [{'labId': k, 'name': v.get('name', '')} for k, v in sorted(labs.items())])
    if op == 'getLabCaseUploadResponses':
        return rows_xml('responses', 'response', [c for c in cases if c['user'] == user])
    lab = labs.get(a.get('labId'))
    if not lab or lab.get('username') != a.get('labnetUsername') or lab.get('password') != a.get('labnetPassword'):
        raise Fault('Invalid lab login.')
    if op == 'getAccountBalance':
        return '%.2f' % float(lab.get('balance', 0))
    if op == 'getLabInfo':
        return rows_xml('labs', 'lab', [{'labId': a['labId'], 'name': lab.get('name', '')}])
    if op == 'makePayment':
        lab['balance'] = float(lab.get('balance', 0)) - float(a['paymentAmount'])
        return '%.2f' % lab['balance']
    if op == 'casePickupRequest':
        lab.setdefault('pickups', []).append(a.get('notes', ''))
        return 'Pickup requested'
    if op == 'uploadLabCase':
        case = {'caseId': str(len(cases) + 1), 'logId': str(1000 + len(cases)), 'labId': a['labId'],
                'user': user, 'status': 'received', 'bytes': str(len(a.get('fileAttachments', '')))}
        state.setdefault('labCaseXml', {})[case['caseId']] = a.get('labCaseXml', '')
        cases.append(case)
        return rows_xml('cases', 'case', [case])
    if op == 'cancelLabCase':
        for c in cases:
            if c['caseId'] == a.get('caseId') and c['labId'] == a['labId']:
                c['status'] = 'cancelled'
                return 'Cancelled'
        raise Fault('No lab case ' + str(a.get('caseId')))
    if op == 'updateLabCaseStatus':
        return len([c for c in cases if c['labId'] == a['labId'] and c['status'] == 'received'])
    raise Fault('No operation ' + op)


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        ns = NAMESPACES.get(self.path.split('?')[0])
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        try:
            if ns is None:
                raise Fault('No service at ' + self.path)
            call = next(iter(ET.fromstring(body).find('{%s}Body' % SOAP)))
            op = call.tag.split('}')[-1]
            args = {child.tag.split('}')[-1]: child.text or '' for child in call}
            with lock:
                state = load()
                result = (services2 if ns == 'urn:services2' else labnet)(state, op, args)
                save(state)
            if isinstance(result, tuple):
                result = result[1]
            elif isinstance(result, bool):
                result = 'true' if result else 'false'
            answer = '<ns:%sResponse xmlns:ns="%s"><%sReturn>%s</%sReturn></ns:%sResponse>' % (
                op, ns, op, escape(str(result)), op, op)
            status = 200
        except Fault as fault:
            answer = '<soapenv:Fault><faultcode>soapenv:Server</faultcode><faultstring>%s</faultstring></soapenv:Fault>' % escape(str(fault))
            status = 500
        reply = ('<?xml version="1.0" encoding="utf-8"?><soapenv:Envelope xmlns:soapenv="%s"><soapenv:Body>%s'
                 '</soapenv:Body></soapenv:Envelope>' % (SOAP, answer)).encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)

    def log_message(self, *args):
        pass


def watch(pid):
    while True:
        time.sleep(1)
        try:
            os.kill(pid, 0)
        except OSError:
            os._exit(0)


if __name__ == '__main__':
    STATE = sys.argv[2]
    if len(sys.argv) > 3:
        threading.Thread(target=watch, args=(int(sys.argv[3]),), daemon=True).start()
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
