// Client side of TreeCheckList and the two tree controls. Include it before the form, since the
// controls register calls to tmpSelectionDisplayDivs at the top of the form.

// Maps each tree's id to the id of the element that lists its checked labels.
var tmpSelectionDisplayDivs = {
	ids: {},
	put: function (treeId, displayId) { this.ids[treeId] = displayId; },
	get: function (treeId) { return this.ids[treeId]; }
};

// Shows the selections that the server rendered checked, after a postback.
window.onload = function () {
	for (var treeId in tmpSelectionDisplayDivs.ids)
		treeShowSelections(document.getElementById(treeId));
};

// Sets a label's class from its "css" list: index 1 adds checked, 2 mouse-over, 4 search match.
function treeOver(label, over) {
	label.over = over;
	var box = document.getElementById(label.htmlFor);
	label.className = label.getAttribute("css").split(",")[(box.checked ? 1 : 0) + (over ? 2 : 0) + (label.found ? 4 : 0)];
}

function treeCheck(box) {
	var label = box.parentNode.getElementsByTagName("label")[0];
	treeOver(label, label.over);
	var tree = box;
	while (!tmpSelectionDisplayDivs.get(tree.id))
		tree = tree.parentNode;
	treeShowSelections(tree);
}

// Lists the labels of the tree's checked nodes in its selection display.
function treeShowSelections(tree) {
	var names = [], labels = tree.getElementsByTagName("label");
	for (var i = 0; i < labels.length; i++)
		if (document.getElementById(labels[i].htmlFor).checked)
			names.push(labels[i].innerText);
	document.getElementById(tmpSelectionDisplayDivs.get(tree.id)).innerText = names.join(", ");
}

// Opens or closes the level after the image's row, swapping the image from its "toggle" pair.
function treeToggle(image) {
	var level = image.parentNode.nextSibling, open = level.style.display == "none";
	level.style.display = open ? "" : "none";
	image.src = image.getAttribute("toggle").split("|")[open ? 1 : 0];
}

function variableSearch(event, treeId, textId, searchId, nextId, infoId) {
	var tree = document.getElementById(treeId), labels = tree.getElementsByTagName("label");
	var text = document.getElementById(textId).value.toLowerCase(), info = document.getElementById(infoId);
	tree.matches = [];
	for (var i = 0; i < labels.length; i++) {
		labels[i].found = text != "" && labels[i].innerText.toLowerCase().indexOf(text) >= 0;
		treeOver(labels[i], false);
		if (labels[i].found) {
			tree.matches.push(labels[i]);
			for (var level = labels[i].parentNode.parentNode; level != tree; level = level.parentNode)
				if (level.style.display == "none")
					treeToggle(level.previousSibling.getElementsByTagName("img")[0]);
		}
	}
	tree.current = -1;
	document.getElementById(nextId).style.visibility = tree.matches.length > 1 ? "visible" : "hidden";
	info.innerText = text == "" ? "Please type the text to search for." : tree.matches.length == 0 ? "No category matches."
		: tree.matches.length + " categories match.";
	variableNext(event, treeId, textId, searchId, nextId, infoId);
}

// Moves to the next match, after the last back to the first.
function variableNext(event, treeId, textId, searchId, nextId, infoId) {
	var tree = document.getElementById(treeId);
	if (!tree.matches || tree.matches.length == 0)
		return;
	tree.current = (tree.current + 1) % tree.matches.length;
	var label = tree.matches[tree.current];
	label.scrollIntoView();
	document.getElementById(label.htmlFor).focus();
}
