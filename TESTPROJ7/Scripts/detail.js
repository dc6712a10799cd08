// Posts a detail form to the chosen action, writes the JSON reply back into the inputs of the
// same names and shows ReturnMessage. Each date is typed as its *_Str text and also posted under
// the DateTime name (the hidden input marked data-date) that Add and Update save.
function postDetail(form, action) {
  var dates = form.querySelectorAll('[data-date]');
  for (var i = 0; i < dates.length; i++)
    dates[i].value = form.elements[dates[i].name + '_Str'].value;
  var request = new XMLHttpRequest();
  request.open('POST', action);
  request.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  request.onload = function () {
    var reply = JSON.parse(request.responseText);
    for (var name in reply) {
      var input = form.elements[name];
      if (input && reply[name] !== null && typeof reply[name] !== 'object')
        input.value = reply[name];
    }
    document.getElementById('message').textContent = (reply.ReturnMessage || []).join(' ');
  };
  request.send(new URLSearchParams(new FormData(form)).toString());
}

// Fills the form's key from the address (?Name_ID=5) and loads the record.
function showDetail(form, action) {
  new URLSearchParams(location.search).forEach(function (value, name) {
    if (form.elements[name]) form.elements[name].value = value;
  });
  postDetail(form, action);
}
