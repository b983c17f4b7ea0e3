#!/bin/bash
# Starts the test blog: Debian's WordPress on MariaDB, served by `php -S` on loopback.
# Usage: tests/blog.sh start | stop. The address, user and password are those in tests/app.config.
set -e
PORT=${BLOG_PORT:-8089}
HOST=127.0.0.1
URL="http://$HOST:$PORT"
PIDFILE=/tmp/ubm-blog.pid

if [ "$1" = "stop" ]; then
    [ -f $PIDFILE ] && kill "$(cat $PIDFILE)" 2>/dev/null || true
    rm -f $PIDFILE
    exit 0
fi

if ! mysqladmin ping --silent 2>/dev/null; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    (mysqld_safe > /dev/null 2>&1 &)
    for i in $(seq 60); do mysqladmin ping --silent 2>/dev/null && break; sleep 1; done
fi
mysql -e "CREATE DATABASE IF NOT EXISTS ubmtest; CREATE USER IF NOT EXISTS 'ubmtest'@'localhost' IDENTIFIED BY 'ubmtest'; GRANT ALL ON ubmtest.* TO 'ubmtest'@'localhost'; FLUSH PRIVILEGES;"

mkdir -p /etc/wordpress /var/lib/wordpress/wp-content/uploads
cat > /etc/wordpress/config-$HOST.php <<PHP
<?php
define('DB_NAME', 'ubmtest');
define('DB_USER', 'ubmtest');
define('DB_PASSWORD', 'ubmtest');
define('DB_HOST', 'localhost');
define('WP_HOME', '$URL');
define('WP_SITEURL', '$URL');
PHP

php -r "
\$_SERVER['HTTP_HOST'] = '$HOST:$PORT';
define('WP_INSTALLING', true);
require '/usr/share/wordpress/wp-load.php';
require_once ABSPATH . 'wp-admin/includes/upgrade.php';
if (!is_blog_installed()) wp_install('Test blog', 'admin', 'admin@example.com', true, '', 'admin-pass');
if (!username_exists('author')) wp_insert_user(array('user_login' => 'author', 'user_pass' => 'author-pass', 'role' => 'author'));
"

if ! curl -s -o /dev/null "$URL/xmlrpc.php"; then
    (php -S $HOST:$PORT -t /usr/share/wordpress > /tmp/ubm-blog.log 2>&1 & echo $! > $PIDFILE)
    for i in $(seq 30); do curl -s -o /dev/null "$URL/xmlrpc.php" && break; sleep 1; done
fi
echo "test blog at $URL/"
