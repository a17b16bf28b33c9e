// Serves the example page with serve.sh and uses it in headless Chromium.
const { test, before, after, beforeEach } = require('node:test');
const assert = require('node:assert');
const { spawn } = require('node:child_process');
const path = require('node:path');
const { chromium } = require('playwright-core');

const port = process.env.TEST_PORT || 8181;
const url = `http://127.0.0.1:${port}/Default.aspx`;
let server, browser, page, errors;

before(async () => {
	server = spawn(path.join(__dirname, '../../serve.sh'), [], { detached: true, stdio: 'inherit',
		env: { ...process.env, PORT: port, FASTCGI_PORT: Number(port) + 1 } });
	for (let i = 0; ; i++) {
		try { if ((await fetch(url)).ok) break; } catch (e) { if (i > 120) throw e; }
		await new Promise(r => setTimeout(r, 500));
	}
	browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--headless', '--no-sandbox',
		'--disable-gpu', '--no-first-run', '--disable-background-networking', '--disable-component-update', '--disable-sync'] });
});

after(async () => {
	if (browser) await browser.close();
	process.kill(-server.pid);
});

beforeEach(async () => {
	page = await browser.newPage();
	errors = [];
	page.on('pageerror', e => errors.push(e.message));
	page.on('response', r => r.status() >= 400 && !r.url().endsWith('/favicon.ico') && errors.push(r.status() + ' ' + r.url()));
	await page.goto(url);
});

const tree = n => `#_tl${n}_ctl00`;
const label = (n, text) => page.locator(`${tree(n)} label`, { hasText: new RegExp(`^${text}$`) });
const box = (n, text) => label(n, text).locator('xpath=../input');
const search = async (n, text) => {
	await page.fill(`#_tl${n}__tl${n}_ctl00txtSearch`, text);
	await page.click(`#_tl${n}__tl${n}_ctl00btnSearch`);
};
const next = n => page.locator(`#_tl${n}__tl${n}_ctl00btnNext`);
const info = n => page.locator(n == 1 ? '#_tl1_SelTreeLabels' : '#_tl2_TreeInfo2');
const focused = () => page.evaluate(() => document.activeElement.parentNode.querySelector('label').innerText);

test('both controls show their trees and search bars once', async () => {
	assert.strictEqual(await page.locator('h3').allInnerTexts().then(t => t.join('|')), 'Categories|Categories (arrows)');
	for (const [n, prefix, order] of [[1, 'tree', 'IMG INPUT LABEL'], [2, 'T2_tree', 'INPUT IMG LABEL']]) {
		const rows = page.locator(`${tree(n)} > div > label`);
		assert.deepStrictEqual(await rows.allInnerTexts(), ['Books', 'Music', 'Films', 'Games']);
		assert.strictEqual(await label(n, 'Books').getAttribute('class'), prefix + 'ParentLabel');
		assert.strictEqual(await label(n, 'Books').evaluate(l => [...l.parentNode.children].map(e => e.tagName).join(' ')), order);
		assert.strictEqual(await page.locator(`#_tl${n}__tl${n}_ctl00txtSearch`).count(), 1);
		assert.ok(await page.locator(`#_tl${n}__tl${n}_ctl00btnSearch img`).isVisible());
		assert.strictEqual(await next(n).evaluate(e => e.style.visibility), 'hidden');
	}
	assert.doesNotMatch(await page.content(), /Server Error/);
	assert.deepStrictEqual(errors, []);
});

test('the expand image opens and closes a level', async () => {
	const image = label(1, 'Books').locator('xpath=../img');
	await image.click();
	assert.ok(await label(1, 'Fiction').isVisible());
	assert.match(await image.getAttribute('src'), /tree_topcollapse\.gif$/);
	await image.click();
	assert.ok(!await label(1, 'Fiction').isVisible());
	assert.match(await image.getAttribute('src'), /tree_topexpand\.gif$/);
});

test('checking lists the node in its own tree display only', async () => {
	await box(1, 'Games').check();
	await box(1, 'Films').check();
	assert.strictEqual(await page.innerText('#TreeSelections1'), 'Films, Games');
	assert.strictEqual(await page.innerText('#TreeSelections2'), '');
	assert.strictEqual(await label(1, 'Films').getAttribute('class'), 'treeParentSel');
	await box(1, 'Films').uncheck();
	assert.strictEqual(await page.innerText('#TreeSelections1'), 'Games');
	assert.strictEqual(await label(1, 'Films').getAttribute('class'), 'treeParentLabel');
	await label(1, 'Games').hover();
	assert.strictEqual(await label(1, 'Games').getAttribute('class'), 'treeChildMouseOverSelect');
});

test('search marks and opens the matches, find next wraps', async () => {
	await box(1, 'Films').check();
	await search(1, 'SCIENCE');
	assert.strictEqual(await info(1).innerText(), '2 categories match.');
	assert.ok(await label(1, 'Science Fiction').isVisible());
	assert.strictEqual(await label(1, 'Science Fiction').getAttribute('class'), 'treeChildSearchNormal');
	assert.strictEqual(await label(1, 'Films').getAttribute('class'), 'treeParentSel');
	assert.strictEqual(await next(1).evaluate(e => e.style.visibility), 'visible');
	assert.strictEqual(await focused(), 'Science Fiction');
	await next(1).click();
	assert.strictEqual(await focused(), 'Science');
	await next(1).click();
	assert.strictEqual(await focused(), 'Science Fiction');
	await search(1, 'nothing like it');
	assert.strictEqual(await info(1).innerText(), 'No category matches.');
	assert.strictEqual(await next(1).evaluate(e => e.style.visibility), 'hidden');
});

test('an empty search clears the marks and asks for text', async () => {
	await search(1, 'jazz');
	assert.strictEqual(await label(1, 'Jazz').getAttribute('class'), 'treeParentSearchNormal');
	await search(1, '');
	assert.strictEqual(await label(1, 'Jazz').getAttribute('class'), 'treeParentLabel');
	assert.strictEqual(await info(1).innerText(), 'Please type the text to search for.');
	assert.strictEqual(await next(1).evaluate(e => e.style.visibility), 'hidden');
});

test('a search in tree 2 leaves tree 1 alone', async () => {
	await search(2, 'a');
	assert.strictEqual(await label(2, 'Jazz').getAttribute('class'), 'T2_treeParentSearchNormal');
	assert.strictEqual(await page.locator(`${tree(1)} label[class*=Search]`).count(), 0);
	assert.ok(!await label(1, 'Jazz').isVisible());
	assert.strictEqual(await info(1).innerText(), '');
});

test('a postback keeps checked boxes checked and listed', async () => {
	await box(1, 'Music').check();
	await box(2, 'Games').check();
	await Promise.all([page.waitForNavigation(), page.click('input[type=submit]')]);
	assert.ok(await box(1, 'Music').isChecked());
	assert.ok(!await box(2, 'Music').isChecked());
	assert.strictEqual(await label(2, 'Games').getAttribute('class'), 'T2_treeChildSel');
	assert.strictEqual(await page.innerText('#TreeSelections1'), 'Music');
	assert.strictEqual(await page.innerText('#TreeSelections2'), 'Games');
	assert.deepStrictEqual(errors, []);
});
