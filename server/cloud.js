// Answers with the parameters it was sent, as the "result" that NetworkManager.POST reads.
Parse.Cloud.define('echo', (request) => request.params);
