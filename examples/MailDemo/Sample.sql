-- Sample groups and members for the example; loading it again adds nothing.
INSERT INTO groups (grouid, groucode, grouname, shorname) VALUES
	(1, 'RET', 'Retail Customers', 'Retail'),
	(2, 'WHS', 'Wholesale Buyers', 'Wholesale'),
	(3, 'VIP', 'Premium Members', 'Premium')
ON CONFLICT DO NOTHING;

INSERT INTO members (membid, shorname, firsname, lastname, description, mailto, ccto) VALUES
	(1, 'Asha Rao', 'Asha', 'Rao', 'Jeweller', 'asha.rao@example.com', NULL),
	(2, 'Ben Cole', 'Ben', 'Cole', 'Trader', 'ben.cole@example.com', 'accounts@example.com'),
	(3, 'Chen Wu', 'Chen', 'Wu', 'Trader', '', 'chen.wu@example.org'),
	(4, 'Dina Ali', 'Dina', 'Ali', 'Collector', 'dina.ali@example.com', NULL),
	(5, 'Eric Moss', 'Eric', 'Moss', 'Walk-in', NULL, NULL),
	(6, 'Fatima Noor', 'Fatima', 'Noor', 'Collector', 'fatima@example.net', NULL)
ON CONFLICT DO NOTHING;

INSERT INTO groupmembers (lookupid, grouid, membid) VALUES
	(1, 1, 1), (2, 1, 2), (3, 1, 5), (4, 2, 2), (5, 2, 3), (6, 3, 4), (7, 3, 6), (8, 3, 1)
ON CONFLICT DO NOTHING;
