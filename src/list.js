// Script of the list page: the search box, the Add New buttons, sorting and deleting.
var mb_prefix = 'ctl00_ContentPlaceHolder3_';

function disableThis(id, text) {
    var button = document.getElementById(id);
    if (button) { button.disabled = true; button.value = text; }
}

function interceptObjectSearch(box) {
    var filter = document.getElementById(mb_prefix + 'btnfilter');
    if (window.event.keyCode == 13) { filter.click(); return false; }
    filter.disabled = false;
    return true;
}

function mb_disableFilterInvokeButton() {
    document.getElementById(mb_prefix + 'btnfilter').disabled = true;
}

function mb_sort(column) {
    document.getElementById(mb_prefix + 'hfSort').value = column;
    document.forms[0].submit();
}

function mb_deleteRow(afRowId) {
    if (!confirm('Delete this record?')) return;
    document.getElementById(mb_prefix + 'hihDeleteClick').value = '1';
    document.getElementById(mb_prefix + 'hihDeleteafrowid').value = afRowId;
    document.forms[0].submit();
}

function mb_deleteNode(url) {
    if (!confirm('Delete this record?')) return;
    var request = new XMLHttpRequest();
    request.open('GET', url, false);
    request.send(null);
    if (request.responseText == 'true') document.forms[0].submit();
}
